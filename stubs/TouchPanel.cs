// Stand-in for the phone's touch screen: MonoGame's desktop TouchPanel is never fed, so this one
// (same namespace, taken before MonoGame's, warning CS0436) turns the left mouse button into one touch.

namespace Microsoft.Xna.Framework.Input.Touch
{
    public static class TouchPanel
    {
        static bool wasDown;

        //Pressed on the first read that sees the button down, Moved while held, Released once after
        public static TouchCollection GetState()
        {
            MouseState mouse = Mouse.GetState();
            bool down = mouse.LeftButton == ButtonState.Pressed;
            TouchLocationState state = down ? (wasDown ? TouchLocationState.Moved : TouchLocationState.Pressed) : TouchLocationState.Released;
            bool touched = down || wasDown;
            wasDown = down;

            if (!touched)
                return new TouchCollection(new TouchLocation[0]);
            return new TouchCollection(new[] { new TouchLocation(1, state, new Vector2(mouse.X, mouse.Y)) });
        }
    }
}
