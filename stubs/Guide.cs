// Stand-in for the phone's Microsoft.Xna.Framework.GamerServices.Guide, which MonoGame lacks:
// the on-screen keyboard becomes one line read from the console, without blocking the game.
using System;
using System.Threading.Tasks;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            Console.WriteLine(title);
            Task<string> input = Task.Factory.StartNew(s => Console.ReadLine(), state);
            input.ContinueWith(t => callback(t));
            return input;
        }

        //the line typed, or null at the end of input
        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((Task<string>)result).Result;
        }
    }
}
