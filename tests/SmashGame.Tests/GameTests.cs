/*
 * Tests one shared Game1 that a fixture builds the way Program does and runs for a single frame,
 * so content is loaded before any test runs. Private fields are read and written through
 * reflection, and the protected Update is called the same way, so each test can place the ceiling,
 * player and touches where it wants. StartPlaying puts the game back into play before each
 * gameplay test. Parallel runs are turned off because the tests share that one game and the
 * high-score file in isolated storage.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmashGame.Tests
{
    //one game for all the tests, joined as Program joins it, its first frame run (needs a display: xvfb-run)
    public class GameFixture : IDisposable
    {
        /// <summary>
        /// Created once and shared by every test in GameTests through IClassFixture, then disposed
        /// when those tests finish.
        /// </summary>
        public Game1 Game = new Game1();

        public GameFixture()
        {
            Game.IsMouseVisible = true;
            Game.Components.Add(new BackButton(Game));
            // RunOneFrame initializes the game and loads its content before running one frame,
            // which the asset test relies on.
            Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    public class GameTests : IClassFixture<GameFixture>
    {
        readonly Game1 game;

        public GameTests(GameFixture fixture)
        {
            game = fixture.Game;
        }

        T Get<T>(string field)
        {
            // A misspelt field name makes GetField return null, so the call throws
            // NullReferenceException; a wrong T fails the cast instead.
            return (T)typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }

        void Set(string field, object value)
        {
            typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, value);
        }

        void Update(double milliseconds)
        {
            // Total time is zero and only elapsed time carries the given milliseconds, so each
            // call acts as one frame of that length.
            typeof(Game1).GetMethod("Update", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(game, new object[] { new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds)) });
        }

        void StartPlaying()
        {
            // Picks the male player, then sets playing and clears gameOverFlag after startGame, so
            // the game is in play whatever an earlier test left behind.
            Set("male", true);
            game.startGame();
            Set("playing", true);
            Set("gameOverFlag", false);
        }

        [Fact]
        public void StartOpensTheMenuWithEveryAssetLoaded()
        {
            // The back buffer must be 800 by 480.
            Assert.Equal(800, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(480, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
            foreach (string texture in new[] { "menuBackground", "playerTexture", "femalePlayerTexture", "ceilingTexture", "dyingDudeTexture" })
                Assert.NotNull(Get<Texture2D>(texture));
            Assert.NotNull(Get<SpriteFont>("spriteFont"));
            Assert.NotNull(Get<SpriteFont>("errorFont"));
        }

        [Fact]
        public void StartGameSetsUpTheChosenPlayerACeilingAndASafeSpot()
        {
            // spotToMove is set to true first so the test can see startGame clear it.
            Set("male", false);
            Set("spotToMove", true);
            game.startGame();

            Player player = Get<Player>("player");
            Assert.Equal(new Vector2(362, 350), player.Position);
            Assert.Same(Get<Texture2D>("femalePlayerTexture"), typeof(Player).GetField("player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player));
            Assert.Equal(new Vector2(0, -440), Get<Ceiling>("ceiling").Position);
            Assert.Equal(-40, Get<SafeSpot>("safe").Position.Y);
            Assert.True(Get<bool>("ceilingShouldDelay"));
            Assert.Equal(0, Get<int>("numberOfLevelsCompleted"));
            Assert.False(Get<bool>("spotToMove"));
        }

        [Fact]
        public void CeilingFallsAfterTheDelay()
        {
            StartPlaying();

            // The two updates add up to 2000 ms, and the ceiling is still at -440 after them; each
            // following 33 ms update lowers it by 2.
            Update(1999);
            Update(1);
            Assert.Equal(-440, Get<Ceiling>("ceiling").Position.Y);
            Update(33);
            Assert.Equal(-438, Get<Ceiling>("ceiling").Position.Y);
            Update(33);
            Assert.Equal(-436, Get<Ceiling>("ceiling").Position.Y);
        }

        [Fact]
        public void CeilingReachingTheBottomCountsALevelAndSpeedsUp()
        {
            StartPlaying();
            Ceiling ceiling = Get<Ceiling>("ceiling");
            SafeSpot firstSpot = Get<SafeSpot>("safe");

            // From -200, one step adds the speed of 2 and counts no level. From -91, the step
            // reaches the bottom, so the ceiling goes back to -440 and the count becomes 1. The
            // speed also rises to 2.2, the delay drops to 1950 ms, and a new safe spot replaces
            // the first.
            ceiling.Position.Y = -200;
            game.moveCeiling();
            Assert.Equal(-198, ceiling.Position.Y);
            Assert.Equal(0, Get<int>("numberOfLevelsCompleted"));

            ceiling.Position.Y = -91;
            game.moveCeiling();
            Assert.Equal(-440, ceiling.Position.Y);
            Assert.Equal(1, Get<int>("numberOfLevelsCompleted"));
            Assert.Equal(2.2f, ceiling.speed, 3);
            Assert.Equal(1950, Get<double>("ceilingTimeToDelay"));
            Assert.True(Get<bool>("ceilingShouldDelay"));
            Assert.NotSame(firstSpot, Get<SafeSpot>("safe"));
            Assert.Equal(-40, Get<SafeSpot>("safe").Position.Y);
        }

        [Fact]
        public void CollisionOnlyWhenTheCeilingReachesThePlayerOutsideTheSafeSpot()
        {
            StartPlaying();
            Player player = Get<Player>("player");
            SafeSpot safe = Get<SafeSpot>("safe");
            Ceiling ceiling = Get<Ceiling>("ceiling");

            // At -131 there is no hit. At -130 the ceiling reaches the player, who stands one
            // pixel right of the safe spot's right edge, so a hit is reported. Moving the player
            // to the spot's left edge clears it.
            ceiling.Position.Y = -131;
            player.Position.X = safe.Position.X + safe.Width + 1;
            Assert.False(game.collision());

            ceiling.Position.Y = -130;
            Assert.True(game.collision());

            player.Position.X = safe.Position.X;
            Assert.False(game.collision());
        }

        [Fact]
        public void PlayerSlidesToThePressedTouch()
        {
            StartPlaying();
            Player player = Get<Player>("player");

            // A Pressed touch at x 600 is given once, then an empty collection. The player still
            // moves from 362 to 367 over the two calls, so the target outlives the touch.
            Set("touchCollection", new TouchCollection(new[] { new TouchLocation(1, TouchLocationState.Pressed, new Vector2(600, 300)) }));
            game.updatePlayer();
            Set("touchCollection", new TouchCollection(new TouchLocation[0]));
            game.updatePlayer();
            Assert.Equal(367, player.Position.X);

            // A hundred calls are enough for the player to reach its stop at 563.
            for (int i = 0; i < 100; i++)
                game.updatePlayer();
            Assert.Equal(563, player.Position.X); //centred under the finger
        }

        [Theory]
        [InlineData("Ana\n", "Ana")]
        [InlineData("", "NoName")]
        public void GameOverPutsTheNamedScoreInTheTableAndTheFile(string typed, string name)
        {
            HighScoresTests.DeleteFile();
            Console.SetIn(new StringReader(typed));
            StartPlaying();
            Set("numberOfLevelsCompleted", 12);
            // The test counts on x 700 lying outside the safe spot, so with the ceiling at -130
            // the next update ends the game.
            Get<Player>("player").Position.X = 700;
            Get<Ceiling>("ceiling").Position.Y = -130;

            Update(33);
            Assert.True(Get<bool>("gameOverFlag"));
            // A 4000 ms update followed by a 33 ms one moves the game from the game-over state to
            // the game-over screen.
            Update(4000);
            Update(33);
            Assert.True(Get<bool>("displayGameOverScreen"));

            HighScores stored = new HighScores(null);
            // The name is read on a background task, so the file is re-read every 50 ms, up to 100
            // times, until slot 3 holds the name.
            for (int i = 0; i < 100 && stored.names[3] != name; i++)
            {
                Thread.Sleep(50);
                stored.getHighScores();
            }
            Assert.Equal(new[] { "Alex", "Sam", "Robin", name, "Casey" }, stored.names);
            // Score 12 ranks below Robin's 15 and above Casey's 10, taking the fourth place.
            Assert.Equal(new[] { 30, 25, 15, 12, 10 }, stored.scores);
            Assert.Equal(name, Get<string>("playerName"));
            Assert.Equal(stored.names, Get<HighScores>("highScores").names);
        }
    }
}
