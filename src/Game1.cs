using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.IO.IsolatedStorage;

namespace SmashGame
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Screen flow is driven by flags rather than one state value. The menu shows when playing,
        /// gameOverFlag and choosePlayer are all false, and choosePlayer alone means player
        /// selection. playing runs a round. gameOverFlag with displayGameOverScreen false is the
        /// pause on the crushed player; with it true, the score table shows.
        /// </summary>
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        Texture2D menuBackground;

        Rectangle playButton;

        Rectangle safeSpot;

        Texture2D safeSpotTexture;
        Vector2 safeSpotPosition;
        int safeSpotWidth;

        Texture2D rectangleTexture;
        Texture2D playAgainRectangleTexture;

        SpriteFont spriteFont;
        SpriteFont errorFont;

        Texture2D dyingDudeTexture;

        Texture2D playerTexture;

        Texture2D femalePlayerTexture;

        Player player;
        Vector2 playerPosition;

        Ceiling ceiling;
        Vector2 ceilingPosition;
        Texture2D ceilingTexture;

        int numberOfLevelsCompleted = 0;
        int playerScore = 0;

        Vector2 moveToLocation;

        /// <summary>
        /// Milliseconds. startGame puts this back to 2000, and each finished ceiling takes 50 off
        /// it.
        /// </summary>
        double ceilingTimeToDelay = 2000; //sets delay between ceilings
        double gameOverTimeToDelay = 4000; //sets delay before game over screen
        double elapsedGameOverTime = 0;
        double elapsedTime = 0; //counter for delay between ceilings
        bool displayGameOverScreen = false;

        bool choosePlayer = false;
        bool male = true;


        TouchCollection touchCollection;

        SafeSpot safe;

        bool ceilingShouldDelay; //"start" position of ceiling, true when delaying between ceilings
        bool ceilingShouldMove; //when true, image moves down the screen
        bool playing;
        bool gameOverFlag;
        bool spotToMove;

        double milliseconds;
        int seconds;

        //from notes to save/load stored info
        bool createHighScoresFile = true;

        HighScores highScores;

        string playerName = "";

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);

            graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;

            Content.RootDirectory = "Content";

            // 333333 ticks of 100 ns is about 33.3 ms, so Update runs about 30 times a second.
            // Every per-tick speed in pixels (player 5, ceiling from 2) is tied to that rate.
            TargetElapsedTime = TimeSpan.FromTicks(333333);
            InactiveSleepTime = TimeSpan.FromSeconds(1);

            gameOverFlag = false;

            


        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            

            spriteBatch = new SpriteBatch(GraphicsDevice);

            //load the tile for the menu
            menuBackground = Content.Load<Texture2D>("Smash");

            rectangleTexture = new Texture2D(GraphicsDevice, 1, 1);
            rectangleTexture.SetData(new[] { Color.Black });

            playAgainRectangleTexture = new Texture2D(GraphicsDevice, 1, 1);
            playAgainRectangleTexture.SetData(new[] {Color.White});

            safeSpotTexture = new Texture2D(GraphicsDevice, 1, 1);
            safeSpotTexture.SetData(new[] { Color.White });

            playerTexture = Content.Load<Texture2D>("player");
            femalePlayerTexture = Content.Load<Texture2D>("femaleplayer");

            

            playButton = new Rectangle(450, 280, 300, 70);

            spriteFont = Content.Load<SpriteFont>("SpriteFont1");
            errorFont = Content.Load<SpriteFont>("SpriteFont2");

            ceilingTexture = Content.Load<Texture2D>("ceiling");
            dyingDudeTexture = Content.Load<Texture2D>("ow");

            playing = false;
            spotToMove = false;

            //Load Content and methods for everything else follow the same syntax

        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // This check must come before the reset below. On the menu, Back exits. On any other
            // screen, the next block clears the flags and the menu branch runs in this same tick.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed && !playing && !gameOverFlag && !choosePlayer)
            {
                this.Exit();
            }
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
            {
                playing = false;
                gameOverFlag = false;
                choosePlayer = false;
            }

            touchCollection = TouchPanel.GetState(); //get current touch position


            if (!playing && !gameOverFlag && !choosePlayer) //if game isnt playing, ie. on the menu
            {
                
                // Edges are exclusive, so a touch exactly on playButton's border is ignored. Only
                // a touch-down (Pressed) counts, not a finger that is held.
                foreach (TouchLocation tl in touchCollection)
                {
                    if (tl.State == TouchLocationState.Pressed)//if touch screen is touched
                        if (tl.Position.X > playButton.Left && tl.Position.X < playButton.Right && tl.Position.Y > playButton.Top && tl.Position.Y < playButton.Bottom) //and touch is in the bounds of the play button
                        {
                            choosePlayer = true; //go to player selection
                        }

                }
            }
            else if ( choosePlayer )
            {
                foreach ( TouchLocation tl in touchCollection )
                {
                    // These bounds are the boy sprite drawn at (260, 200) at Player's 75x150 size:
                    // 260+75 = 335 and 200+150 = 350. The girl at 460 uses 460 to 535. Keep these
                    // in step with Draw.
                    if ( tl.State == TouchLocationState.Pressed )//if touch screen is touched
                        if ( (tl.Position.X >= 260) && ( tl.Position.X <= 335 ) && ( tl.Position.Y >= 200 ) && ( tl.Position.Y <= 350 ) ) //and touch is in the bounds of the boy
                        {
                            playing = true;
                            choosePlayer = false;
                            male = true;
                            startGame(); //start game
                        }
                        else if ((tl.Position.X >= 460) && (tl.Position.X <= 535) && (tl.Position.Y >= 200) && (tl.Position.Y <= 350)) //and touch is in the bounds of the girl
                        {
                            playing = true;
                            choosePlayer = false;
                            male = false;
                            startGame(); //start game
                        }

                }
            }
            else if ( playing && !gameOverFlag ) //update objects, etc
            {
                // Counts whole seconds of play; any time past 1000 ms is dropped when the counter
                // resets.
                milliseconds += gameTime.ElapsedGameTime.TotalMilliseconds; //if game started, start timing

                if (milliseconds >= 1000) //to get seconds
                {
                    milliseconds = 0;
                    seconds++;
                }

                // Collision is tested before the player and the ceiling move this tick, so it sees
                // the positions left by the previous tick.
                if ( collision() ) //end game if ceiling hits dude
                {
                    playing = false;
                    gameOverFlag = true;
                }

                updatePlayer();

                //gameplay elements
                //adds complexity by moving ceiling at increasing speeds and with increasingly smaller delays

                if ( ceilingShouldDelay && elapsedTime >= ceilingTimeToDelay) //bottom of screen after delay
                {

                    // The tick that ends the wait also moves the ceiling once. Once
                    // ceilingTimeToDelay reaches zero or below (after 40 ceilings), this branch
                    // fires on the first tick of every wait.
                    elapsedTime = 0; //reset for next ceiling
                    ceilingShouldDelay = false;
                    ceilingShouldMove = true;

                    moveCeiling(); //move it down
                }
                else if (ceilingShouldDelay && elapsedTime < ceilingTimeToDelay) //add gametime seconds to counter when the ceiling is delaying
                {
                    elapsedTime += gameTime.ElapsedGameTime.TotalMilliseconds;
                }
                else if (!ceilingShouldDelay) //while ceiling is moving
                {
                    // Held at 0 while falling so the next wait starts from zero.
                    elapsedTime = 0;
                    moveCeiling(); //we move it every tick until it hits the bottom of the screen (and therefore resets)
                }


            }
            else if ( gameOverFlag && !playing && !displayGameOverScreen) //show game over screen and scores after delay
            {
                // About 4000 ms, roughly 120 ticks at 30 a second, of the crushed-player frame
                // before gameOver asks for a name.
                if (elapsedGameOverTime < gameOverTimeToDelay)
                {
                    elapsedGameOverTime += gameTime.ElapsedGameTime.TotalMilliseconds;
                }
                else
                {
                    // gameOver runs only once per round, because displayGameOverScreen is set
                    // right after it and keeps this branch from being entered again.
                    gameOver();
                    displayGameOverScreen = true;
                }
            }
            else if ( gameOverFlag && !playing && displayGameOverScreen ) //show game over screen and scores
            {
                foreach ( TouchLocation tl in touchCollection )
                {
                    if ( tl.State == TouchLocationState.Pressed )//if touch screen is touched
                        if ( tl.Position.X > playButton.Left && tl.Position.X < playButton.Right && tl.Position.Y > playButton.Top && tl.Position.Y < playButton.Bottom ) //and touch is in the bounds of the play again button
                        {
                            // playing stays false after startGame, so the next tick lands on the
                            // menu and the player is chosen again. Play Again does not go straight
                            // into a round.
                            playing = false;

                            gameOverFlag = false;
                            displayGameOverScreen = false;

                            startGame();

                            numberOfLevelsCompleted = 0;
                            playerScore = 0;

                            ceilingTimeToDelay = 2000;
                            ceiling.spd = 2;

                            elapsedGameOverTime = 0;
                            //updated highscores still in game if gameover screen is clicked past
                        }

                }
            }

            base.Update(gameTime);
        }
        
        /// <summary>
        /// Creates new ceiling off screen, sets it up, and checks if it is on the bottom of the screen
        /// If it is on the bottom of the screen, increase all counters/sets elapsedTime to resume delay
        /// </summary>
        public void moveCeiling()
        {
            // Ceiling and safe spot fall by the same amount each tick, so the spot keeps its place
            // on the ceiling's face.
            ceiling.Position.Y += ceiling.speed;
            ceilingPosition.Y += ceiling.speed;
            safe.Position.Y += ceiling.speed;

            //if the ceiling is on the bottom of the screen
            if ((int)ceiling.Position.Y >= player.Top - 440)
            {
                // Reached when Y >= player.Top - 440 = -90, after 350 px of travel from -440. At
                // spd 2 that is 175 ticks (about 5.8 s); at spd 4 it is about 88 ticks.
                ceiling.Position.Y = -440;
                ceilingShouldDelay = true; //resume ceiling delay
                ceilingShouldMove = false;

                // After n ceilings the speed is 2 + 0.2n pixels a tick, for example 4 after 10.
                ceiling.spd += 0.2F; //increase speed of ceiling
                ceilingTimeToDelay -= 50; //derease ceiling delay time
                numberOfLevelsCompleted++; //increase number of ceilings completed (similar to score)

                // Replacing the spot rather than moving it back resets its Y to -40 and picks a
                // new x and width.
                safe = new SafeSpot(); //"randomly generate" new safe spot for ceiling
                safe.Initialize(safeSpotTexture);
                safeSpot = safe.rectangle; //get rectangle for use in check collision
                
            }

        }

        /// <summary>
        /// Checks if the ceiling has reached the player while the player is outside the safe spot;
        /// if so, a collision occurs
        /// </summary>
        /// <returns></returns>
        public bool collision()
        {
            // The ceiling's lower edge is taken as Y + 480, so it reaches the player's top (350)
            // once Y >= -130; with the reset at -90, that is the deadly window. Any horizontal
            // overlap with the spot saves the player. With the spot at x 100 and width 120, every
            // player X from 25 to 220 survives.
            if (((int)ceiling.Position.Y + 480) >= player.Top && (player.Position.X + player.Width < safe.Position.X || player.Position.X > safe.Position.X + safe.Width)) //return true if collision of ceiling and player but not in safe spot
            {
                return true;
            }
            
                return false;
        }

        /// <summary>
        /// Does touch input detection and "sliding" animation for player
        /// </summary>
        public void updatePlayer()
        {
            // Only a new touch-down sets a target; a held or dragged finger does not. If several
            // touches are pressed in one tick, the last one in the collection wins.
            if (spotToMove) //rudimentary swipe detection
            {
                // Position.X starts at 362 and only changes by 5 or 1, so it stays a whole number
                // and can equal the truncated target exactly.
                if (player.Position.X == (int)moveToLocation.X)
                {
                    foreach (TouchLocation tl2 in touchCollection) //take a new target from the pressed touch
                        if (tl2.State == TouchLocationState.Pressed)
                        {
                            // 37 is half the 75 px player width, so the sprite's centre lands
                            // under the finger.
                            moveToLocation.X = (tl2.Position.X-37); //centered to where the finger is
                            moveToLocation.Y = tl2.Position.Y;
                            spotToMove = true;
                        }


                }
                else
                {
                    // Within player.speed (5 px) of the target, the player steps 1 px per tick, so
                    // it stops on the target instead of overshooting back and forth.
                    if (Math.Abs(player.Position.X - (int)moveToLocation.X) < player.speed && (player.Position.X - (int)moveToLocation.X) > 0) //if player should stop moving to the right
                    {
                        player.Position.X -= 1; //shift player by 1 to stop at the right spot
                        playerPosition.X -= 1;
                    }
                    else if (Math.Abs(player.Position.X - (int)moveToLocation.X) < player.speed && (player.Position.X - (int)moveToLocation.X) < 0) //if player should stop moving to the left
                    {
                        player.Position.X += 1; //shift player by 1 to stop at the right spot
                        playerPosition.X += 1;
                    }
                    else if (player.Position.X < (int)moveToLocation.X) //mvoes the player "constantly" towards the touch spot
                    {
                        player.Position.X += player.speed; //translates position of player
                        playerPosition.X += player.speed; //translates the player sprite
                    }
                    else if (player.Position.X > (int)moveToLocation.X) //mvoes the player "constantly" towards the touch spot
                    {
                        player.Position.X -= player.speed; //translates position of player
                        playerPosition.X -= player.speed; //translates the player sprite
                    }
                    //not perfect but it works fast enough 

                    foreach (TouchLocation tl2 in touchCollection) //take a new target from the pressed touch
                        if (tl2.State == TouchLocationState.Pressed)
                        {
                            // Retargeting after the step means a new tap changes the movement from
                            // the next tick on.
                            moveToLocation.X = (tl2.Position.X - 37); //center under finger
                            moveToLocation.Y = tl2.Position.Y;
                            spotToMove = true;
                        }

                }
            }
            else
            {
                // First tap of a round. From then on spotToMove stays true until startGame clears
                // it.
                foreach (TouchLocation tl2 in touchCollection)
                    if (tl2.State == TouchLocationState.Pressed)
                    {
                        moveToLocation.X = (tl2.Position.X - 37); //centered to where the finger is
                        moveToLocation.Y = tl2.Position.Y;
                        spotToMove = true;
                    }
            }
        }

        /// <summary>
        /// Resets everything for a new game and updates score
        /// </summary>
        public void startGame()
        {
            // Y 350 matches Player.Top, which is fixed and does not follow Position.
            playerPosition = new Vector2(362, 350);

            player = new Player(); //spawn new player
            if ( male )
                player.Initialize(playerTexture, playerPosition);
            else
                player.Initialize(femalePlayerTexture, playerPosition);
            spotToMove = false; //no target left over from the last game


            ceilingPosition = new Vector2(0, -440);

            ceiling = new Ceiling(); //spawn new ceiling
            // A new Ceiling starts at spd 2, so the speed returns to its start value with every
            // round.
            ceiling.Initialize(ceilingTexture, ceilingPosition);

            // Every round opens with the full wait before the first ceiling falls.
            ceilingShouldDelay = true;
            ceilingShouldMove = false;

            safe = new SafeSpot(); //spawns new safe spot
            safe.Initialize(safeSpotTexture);
            safeSpot = safe.rectangle; //get rectangle for use in check collision

            milliseconds = 0; //for time counters
            seconds = 0;

            gameOverTimeToDelay = 4000;
            elapsedGameOverTime = 0;

            displayGameOverScreen = false;
            numberOfLevelsCompleted = 0;
            ceilingTimeToDelay = 2000;

        }

        /// <summary>
        /// Sets the final score, asks for the player's name
        /// and creates the high score table
        /// </summary>
        public void gameOver()
        {

            

            // The score is the number of ceilings survived; seconds plays no part.
            playerScore = numberOfLevelsCompleted;

            // A fresh table every game: the built-in rows are set first, and then any rows in the
            // file overwrite them.
            highScores = new HighScores(errorFont);
            highScores.getHighScores();

            // This call is asynchronous, so Update and Draw keep running. Until the callback
            // fires, the game-over screen shows the table without the new score, and playerName
            // still holds the last game's name (empty in the first game).
            Guide.BeginShowKeyboardInput(PlayerIndex.One, "Please Enter Your Name:", " ", "", new AsyncCallback(OnEndShowKeyboardInput), null);
            
        }

        /// <summary>
        /// Callback for keyboard
        /// </summary>
        /// <param name="result"></param>
        private void OnEndShowKeyboardInput(IAsyncResult result)
        {
            // Runs when the keyboard closes. A null or empty result becomes "NoName"; a name made
            // only of spaces is kept as typed.
            playerName = Guide.EndShowKeyboardInput(result);

            if ( string.IsNullOrEmpty(playerName) )
                playerName = "NoName";

            // addScore must come before storeBack, because storeBack writes out the arrays that
            // addScore has just reordered.
            highScores.addScore( playerName, playerScore );
            highScores.storeBack();
        }

        



        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.White);

            spriteBatch.Begin();

            if (!playing && !gameOverFlag && !choosePlayer)
            {
                spriteBatch.Draw(menuBackground, new Vector2(0, 0), Color.White);
                // The 1x1 texture is stretched over playButton's 300x70 rectangle. Width / 4 puts
                // the text at x 525.
                spriteBatch.Draw(rectangleTexture, playButton, Color.Black);

                spriteBatch.DrawString(spriteFont, "Play", new Vector2(playButton.X + playButton.Width / 4, playButton.Y), Color.Red);
            }
            else if ( choosePlayer )
            {
                spriteBatch.DrawString( spriteFont, "Choose Your Player", new Vector2(175,100), Color.Green );

                spriteBatch.Draw(playerTexture, new Vector2(260, 200), Color.White);
                spriteBatch.Draw(femalePlayerTexture, new Vector2(460, 200), Color.White);
            }
            else if (playing && !displayGameOverScreen)
            {
                ceiling.Draw(spriteBatch);
                safe.Draw(spriteBatch);
                player.Draw(spriteBatch);

                spriteBatch.DrawString(spriteFont, numberOfLevelsCompleted.ToString(), new Vector2(400, 0), Color.Red);
            }
            else if (gameOverFlag && !playing && !displayGameOverScreen)
            {
                ceiling.Draw(spriteBatch);
                safe.Draw(spriteBatch);
                player.Draw(spriteBatch);

                spriteBatch.Draw(dyingDudeTexture, new Vector2(player.Position.X + 25, player.Position.Y - 130), Color.White);
                spriteBatch.DrawString(spriteFont, numberOfLevelsCompleted.ToString(), new Vector2(400, 0), Color.Red);
            }
            else if (gameOverFlag && !playing && displayGameOverScreen)
            {
                // Clearing between Begin and End still works because SpriteBatch in its default
                // deferred mode sends nothing to the device until End.
                GraphicsDevice.Clear(Color.Black);

                spriteBatch.DrawString(spriteFont, "Game Over "+ playerName, new Vector2(200, 25), Color.Red);

                spriteBatch.DrawString(spriteFont, "You Scored " + playerScore.ToString(), new Vector2(200, 75), Color.Red);

                highScores.Draw(spriteBatch, spriteFont);

                spriteBatch.Draw(playAgainRectangleTexture, playButton, Color.White);

                // Width / 8 is 37 in integer division, so "Play Again" starts at x 487.
                spriteBatch.DrawString(spriteFont, "Play Again", new Vector2(playButton.X + playButton.Width / 8, playButton.Y), Color.Red);
                
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
