/*
 * Stores the player's texture and position and draws it; the game moves Position.X directly by
 * speed, while the constant Top and Width feed its collision tests against the ceiling and the
 * safe spot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SmashGame
{
    class Player
    {
        public Vector2 Position;

        private Texture2D player;

        public bool Active;

        public int Top
        {
            get { return 350; }
        }

        public int Width
        {
            get { return 75; }
        }

        public int Height
        {
            get { return 150; }
        }

        /// <summary>
        /// Five pixels per tick; when the gap to the target is under 5, the game closes it one
        /// pixel at a time instead.
        /// </summary>
        public float speed
        {
            get { return 5; }
        }

        public void Initialize(Texture2D texture, Vector2 position)
        {
            player = texture;

            Position = position;

            Active = true;
        }

        public void Update(GameTime gameTime)
        {
            
               

        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(player, Position, Color.White);
        }
    }
}
