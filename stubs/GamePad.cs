// Stand-in for the phone's Back button: GamePad (same namespace, taken before MonoGame's, warning CS0436)
// reports Back for exactly one Update for each press of Escape, read once a frame by BackButton.
namespace Microsoft.Xna.Framework.Input
{
    public static class GamePad
    {
        internal static bool backPressed;

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return backPressed ? new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.Back) : GamePadState.Default;
        }
    }

    //added by Program; runs after Game1's own Update, so the press is seen by the whole next Update
    public class BackButton : GameComponent
    {
        bool wasDown;

        public BackButton(Game game) : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            bool down = Keyboard.GetState().IsKeyDown(Keys.Escape);
            GamePad.backPressed = down && !wasDown;
            wasDown = down;
        }
    }
}
