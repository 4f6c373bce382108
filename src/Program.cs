/*
 * Starts the game with a visible mouse and a BackButton component, runs it until it exits, then
 * disposes it.
 */
using Microsoft.Xna.Framework.Input;

namespace SmashGame
{
    public static class Program
    {
        static void Main()
        {
            using (Game1 game = new Game1())
            {
                game.IsMouseVisible = true; //the mouse stands in for the finger
                game.Components.Add(new BackButton(game));
                game.Run();
            }
        }
    }
}
