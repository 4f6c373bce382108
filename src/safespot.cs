/*
 * Picks a random horizontal gap that the player must stand within when the ceiling reaches them,
 * and draws the safe-spot texture there; the game scrolls Position.Y along with the ceiling and
 * reads Position.X and Width in its collision test.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SmashGame
{
    class SafeSpot
    {
        public Vector2 Position;

        private Texture2D spot;

        public Rectangle rectangle;

        public int randomX;
        public int randomWidth;

        Random xPos;
        Random width;

        public float spd = 1; //initial speed of ceiling

        public bool Active;

        public int Top
        {
            get { return (int)Position.Y; }
        }

        public int Width
        {
            get { return randomWidth; }
        }

        public int Height
        {
            get { return 500; }
        }

        public float speed
        {
            get { return spd; }
        }

        public void Initialize(Texture2D texture)
        {
            width = new Random();
            xPos = new Random();

            // Next(350) gives an x from 0 to 349 and Next(50)+90 a width from 90 to 139, so the
            // gap's right edge stays below 489.
            randomX = xPos.Next(350);
            randomWidth = width.Next(50)+90;

            rectangle = new Rectangle(randomX, -40, randomWidth, 100);

            spot = texture;

            Position = new Vector2(randomX, -40);

            Active = true;
        }

        public void Update(GameTime gameTime)
        {

        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(spot, Position, rectangle, Color.White);
        }
    }
}
