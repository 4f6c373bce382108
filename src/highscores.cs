/*
 * Keeps a five-entry score table in the parallel arrays names and scores, seeded with defaults and
 * then replaced from an isolated storage text file of alternating name and score lines. The game
 * over sequence constructs it and calls getHighScores, and later, from the keyboard callback,
 * calls addScore followed by storeBack; storeBack relies on addScore having set newScore and
 * newName. Draw lists the table on the game over screen.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SmashGame
{
        class HighScores
        {
            private int numberOfHighScores = 5;
            private bool isException = false;
            private string newName = "";
            private string filename = "highScores.txt";
            private string exception = "";

            public Vector2 Position;
            public Vector2 scorePosition;

            public string[] names;
            public int[] scores;

            /// <summary>
            /// Carries the entry being inserted; after addScore it holds whatever fell off the
            /// bottom, which storeBack tests again.
            /// </summary>
            private int newScore;

            SpriteFont errorFont;

            /// <summary>
            /// Defaults are in descending score order, so insertion starts from a sorted table even
            /// when no file exists.
            /// </summary>
            public HighScores(SpriteFont error)
            {
                errorFont = error;
                numberOfHighScores = 5;
                names = new string[numberOfHighScores];
                scores = new int[numberOfHighScores];
                Position = new Vector2(50, 150);
                scorePosition = new Vector2(300, 150);

                names[0] = "Alex";
                names[1] = "Sam";
                names[2] = "Robin";
                names[3] = "Casey";
                names[4] = "Jordan";

                scores[0] = 30;
                scores[1] = 25;
                scores[2] = 15;
                scores[3] = 10;
                scores[4] = 0;

            }

            //fills scores[] and names[] with the highscores currently in the text file
            public void getHighScores()
            {
                using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (isolatedStorageFile.FileExists(filename))
                    {
                        using (IsolatedStorageFileStream isolatedStorageFileStream = new IsolatedStorageFileStream(filename, FileMode.Open, isolatedStorageFile))
                        {
                            using (StreamReader streamReader = new StreamReader(isolatedStorageFileStream))
                            {
                                try
                                {
                                    string name = "";
                                    int tempScore = 0;
                                    bool readingName = true;
                                    int i = 0;

                                    // A line is read as a name, the next as its score, and each
                                    // complete pair fills the next slot from index 0; a final name
                                    // with no score is never stored.
                                    while (!streamReader.EndOfStream)
                                    {
                                        string tempLine = streamReader.ReadLine();
                                        if (readingName)
                                        {
                                            name = tempLine;
                                            readingName = false;
                                        }
                                        else
                                        {
                                            // Non-numeric text or a value outside -32768 to 32767
                                            // throws here, and a sixth pair throws at scores[5];
                                            // the catch stops reading, leaving the slots already
                                            // read from the file and defaults in the rest.
                                            tempScore = Convert.ToInt16(tempLine);
                                            readingName = true;

                                            scores[i] = tempScore;
                                            names[i] = name;
                                            i++;
                                            Console.WriteLine(name);
                                            Console.WriteLine(tempScore);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // The failure is recorded instead of rethrown, so game over
                                    // continues with whatever the arrays hold.
                                    isException = true;
                                    Console.WriteLine("Some error " + e.ToString());
                                    exception = e.ToString();
                                }
                                finally
                                {
                                    streamReader.Close();
                                }
                            }
                        }
                    }
                }
            }


            //stores updated high scores current game in the text file
            public void storeBack()
            {
                using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // FileMode.Create replaces any existing file, so each call writes the whole
                    // table as ten lines.
                    using (IsolatedStorageFileStream isolatedStorageFileStream = new IsolatedStorageFileStream(filename, FileMode.Create, isolatedStorageFile))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(isolatedStorageFileStream))
                        {
                            for (int i = 0; i < numberOfHighScores; i++)
                            {
                                // Once addScore has run on a descending table, the carried score
                                // is the one pushed off the end, never greater than any entry, so
                                // no swap happens and the arrays are written as they stand.
                                if (newScore > scores[i]) //very simple sort, moves score down every time it is beaten
                                {
                                    string oldName = names[i];
                                    int oldScore = scores[i];
                                    names[i] = newName;
                                    scores[i] = newScore;
                                    newScore = oldScore;
                                    newName = oldName;
                                }
                                //line by line overwrites the contents of the text file with the in-game arrays
                                streamWriter.WriteLine(names[i]);
                                streamWriter.WriteLine(scores[i]);
                            }

                            streamWriter.Flush();
                            streamWriter.Close();
                        }
                    }
                }

            }

            /// <summary>
            /// Swaps the new entry into the first slot it beats and carries the displaced entry
            /// down, keeping the order descending and dropping the last one. With 30, 25, 15, 10, 0
            /// and 20: slot 2 becomes 20 carrying 15, slot 3 becomes 15 carrying 10, slot 4 becomes
            /// 10 carrying 0. Ties do not displace, as the test is strictly greater.
            /// </summary>
            public void addScore(string name, int score)
            {
                newScore = score;
                newName = name;
                for (int i = 0; i < numberOfHighScores; i++)
                        {
                            if (newScore > scores[i]) //very simple sort, moves score down every time it is beaten
                            {
                                string oldName = names[i];
                                int oldScore = scores[i];
                                names[i] = newName;
                                scores[i] = newScore;
                                newScore = oldScore;
                                newName = oldName;


                            }

                        }
            }


            public void Update(GameTime gameTime)
            {

            }

            public void Draw(SpriteBatch spriteBatch, SpriteFont spriteFont)
            {
                for (int i = 0; i < numberOfHighScores; i++)
                {
                    // Rows sit 50 pixels apart from y 150, names at x 50 and scores at x 300, so
                    // the fifth row is at y 350.
                    spriteBatch.DrawString(spriteFont, names[i], new Vector2(Position.X, Position.Y + (i * 50)), Color.Red);
                    spriteBatch.DrawString(spriteFont, scores[i].ToString(), new Vector2(scorePosition.X, scorePosition.Y + (i * 50)), Color.Red);
                }
            }

        }
}
