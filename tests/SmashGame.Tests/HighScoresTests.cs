/*
 * Tests the high-score table on its own: placing an added score in its ranked position, and
 * writing the table to isolated storage and reading it back. DeleteFile is shared with GameTests
 * so that a test can begin with no stored file.
 */
using System.IO;
using System.IO.IsolatedStorage;
using Xunit;

namespace SmashGame.Tests
{
    public class HighScoresTests
    {
        internal static void DeleteFile()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                if (store.FileExists("highScores.txt"))
                    store.DeleteFile("highScores.txt");
        }

        [Fact]
        public void AddScoreTakesItsPlacePushingLowerOnesDown()
        {
            HighScores table = new HighScores(null);

            // Ana's 15 ties Robin's 15 and is placed after it, with Casey still last.
            table.addScore("Ana", 15);

            Assert.Equal(new[] { "Alex", "Sam", "Robin", "Ana", "Casey" }, table.names);
            Assert.Equal(new[] { 30, 25, 15, 15, 10 }, table.scores);
        }

        [Fact]
        public void StoreBackThenGetHighScoresGivesTheTableBack()
        {
            DeleteFile();
            // The longer table is written first, so reading back exactly the shorter one shows
            // that each store replaces the whole file rather than leaving the old tail behind.
            HighScores longer = new HighScores(null);
            longer.names = new[] { "Maximilian", "Bartholomew", "Evangeline", "Christopher", "Anastasia" };
            longer.scores = new[] { 900, 800, 700, 600, 500 };
            longer.storeBack();

            HighScores shorter = new HighScores(null);
            shorter.names = new[] { "A", "B", "C", "D", "E" };
            shorter.scores = new[] { 5, 4, 3, 2, 1 };
            shorter.storeBack();

            HighScores read = new HighScores(null);
            read.getHighScores();
            Assert.Equal(shorter.names, read.names);
            Assert.Equal(shorter.scores, read.scores);

            // Each entry is a name line followed by a score line, each ended by a single \n.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (StreamReader file = new StreamReader(store.OpenFile("highScores.txt", FileMode.Open)))
                Assert.Equal("A\n5\nB\n4\nC\n3\nD\n2\nE\n1\n", file.ReadToEnd());
        }
    }
}
