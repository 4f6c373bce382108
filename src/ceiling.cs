/*
 * Holds the falling ceiling's texture, position and speed, and draws the texture at Position; the
 * game advances Position.Y by speed every tick while the ceiling moves and puts it back at -440
 * after each pass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SmashGame
{
    class Ceiling
    {
            public Vector2 Position;

            private Texture2D ceiling;

            public bool Active;
            /// <summary>
            /// Starts at 2 pixels per tick; the game adds 0.2 after each pass and restores 2 on
            /// play again.
            /// </summary>
            public float spd = 2; //initial speed of ceiling

            public int Top
            {
                get { return (int)Position.Y; }
            }

            public int Width
            {
                get { return 800; }
            }

            public int Height
            {
                get { return 500; }
            }

            public float speed
            {
                get { return spd; }
            }

            public void Initialize(Texture2D texture, Vector2 position)
            {
                ceiling = texture;

                Position = position;

                Active = true;
            }

            public void Update(GameTime gameTime)
            {

            }
            
            public void Draw(SpriteBatch spriteBatch)
            {
                spriteBatch.Draw(ceiling, Position, Color.White);
            }
    }
}
