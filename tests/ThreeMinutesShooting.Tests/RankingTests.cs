/*
 * Runs the game's online ranking end to end against a local RankingServer that each test starts on
 * its own port, with the game's source URL pointing at that port so its web calls reach it. Tests
 * seed scores with Session.Post, press the title and posting-form buttons, and use RunUntil where
 * the answer only shows up on a later frame. Each server lives in a using block, which frees its
 * port when the test ends.
 */
using System.Collections.Generic;
using GameHelper.Normal;
using ThreeMinutesShooting.Model;
using Xunit;

namespace ThreeMinutesShooting.Tests
{
    // The online ranking through the game's own form, against the server stand-in on a free port.
    public class RankingTests
    {
        // A game over with a score above the high score, which brings up the posting form.
        private static Session GameOverWithHighScore(int port)
        {
            // The bullet placed on the player's own position hits it and ends the game; the assert
            // both waits out the 61 frames and checks that the game-over score holds the added
            // 25,000 plus what the game scored itself.
            var session = new Session(Session.Source(port));
            session.Play();
            Session.Game.AddScore(25000);
            Session.Bullet(ObjData.Instance._player.position.X, ObjData.Instance._player.position.Y);
            Assert.Contains("TextBlock TextBlockScore \"25,060\"", session.Run("frames 61"));
            return session;
        }

        [Fact]
        public void TheTitlesRankingShowsTheListBestFirstUntilClosed()
        {
            using (Session.StartServer(out var port))
            {
                // Alice is posted first with the lower score, so bob at Rank=1 shows the list is
                // ordered by score, not by posting order.
                Session.Post(port, "alice", 50000);
                Session.Post(port, "bob", 70000);
                var session = new Session(Session.Source(port));

                var shown = session.Run("click ButtonHightScore");
                Assert.Contains("DataGrid DataGridRanking", shown);
                // RunUntil fails by itself after 10 seconds if the rank line never appears.
                shown = session.RunUntil("| Rank=1 | Score=70,000 | Name=bob");
                Assert.Contains("| Rank=2 | Score=50,000 | Name=alice", shown);

                Assert.DoesNotContain("FormPostingHighScore", session.Run("click ButtonClose"));
            }
        }

        [Fact]
        public void AHighScoreIsPostedWithANameAndComesBackInTheList()
        {
            using (Session.StartServer(out var port))
            {
                var session = GameOverWithHighScore(port);

                // An empty name only raises a message box, written to Output; the button line
                // ending right after "Submit" shows it stayed enabled.
                var shown = session.Run("click BtnSubmit", "frames 5");
                Assert.Contains("[MessageBox] Input your name.", session.Output.ToString());
                Assert.Contains("Button BtnSubmit \"Submit\"" + System.Environment.NewLine, shown);
                // The space in "carol b" checks that the name comes back whole, and the button is
                // disabled while the post is on its way.
                shown = session.Run("type TextName carol b", "click BtnSubmit");
                Assert.Contains("Button BtnSubmit \"Submit\" (disabled)", shown);
                shown = session.RunUntil("| Rank=1 | Score=25,060 | Name=carol b");

                // The server starts empty, so no second rank means the score was stored once.
                Assert.DoesNotContain("| Rank=2", shown);
                Assert.Equal("", session.Errors.ToString());
            }
        }

        [Fact]
        public void CancelHidesThePostingForm()
        {
            using (Session.StartServer(out var port))
            {
                var session = GameOverWithHighScore(port);

                var shown = session.Run("click BtnCancel");

                Assert.DoesNotContain("FormPostingHighScore", shown);
                Assert.Contains("GameOver01Image", shown);
            }
        }

        [Fact]
        public void AnNgAnswerIsAnError()
        {
            using (Session.StartServer(out var port))
            {
                var session = new Session(Session.Source(port));
                var errors = new List<string>();
                // Ranking is used without the form, and both events go into one list, so a success
                // would show up as "received".
                var ranking = new Ranking();
                ranking.RankingError += (sender, e) => errors.Add(e.Error);
                ranking.RankingReceive += (sender, e) => errors.Add("received");

                ranking.PostScore("", "100");
                // Frames keep running with short sleeps, up to 1000 of them, and the loop stops at
                // the first event.
                for (int frame = 0; frame < 1000 && errors.Count == 0; frame++)
                {
                    System.Threading.Thread.Sleep(5);
                    session.Run("frames 1");
                }

                Assert.Equal(new[] { "NG no name" }, errors);
            }
        }

        [Fact]
        public void WithNoServerTheErrorShowsAsAMessageAndTheGameGoesOn()
        {
            int port;
            // The empty block starts and disposes a server only to get a port where nothing
            // listens.
            using (Session.StartServer(out port))
            {
            }
            var session = new Session(Session.Source(port));

            session.Run("click ButtonHightScore");
            session.RunUntil("[MessageBox] System.Net.Http.HttpRequestException");
            var shown = session.Run("click ButtonClose", "click StartButton", "frames 1");

            Assert.Contains("GameScreen", shown);
            Assert.Equal("", session.Errors.ToString());
        }
    }
}
