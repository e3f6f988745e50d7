using FacebookRanking;
using Xunit;

namespace ThreeMinutesShooting.Tests
{
    public class FacebookRankingTests
    {
        [Fact]
        public void TheDialogListsTheRankingForAllAndForFriendsUntilClosed()
        {
            using (Session.StartServer(out var port))
            {
                var session = new Session(Session.Source(port), "http://localhost:" + port + "/canvas/?fb_sig_user=1", () => new FacebookRankingApp());
                session.RunUntil("[MessageBox] no ranking data");
                Session.Post(port, "alice", 50000);
                Session.Post(port, "bob", 70000);

                session.Run("click ButtonAll");
                var shown = session.RunUntil("TextBlock TextBlockName \"bob\"");
                // 70000 and 50000 must be shown as 70,000 and 50,000, ranked 1 and 2.
                Assert.Matches("TextBlockRanking \"1\"\\s+Image ImageThumbnail\\s+TextBlock TextBlockName \"bob\"\\s+TextBlock TextBlockScore \"70,000\"", shown);
                Assert.Matches("TextBlockRanking \"2\"\\s+Image ImageThumbnail\\s+TextBlock TextBlockName \"alice\"\\s+TextBlock TextBlockScore \"50,000\"", shown);
                Assert.DoesNotContain("(disabled)", shown);
                Session.Post(port, "carol", 60000);
                Assert.Contains("(disabled)", session.Run("click ButtonBetweenFriends"));
                shown = session.RunUntil("TextBlock TextBlockName \"carol\"");
                // Carol's 60000 falls between bob's and alice's, so she is ranked second.
                Assert.Matches("TextBlockRanking \"2\"\\s+Image ImageThumbnail\\s+TextBlock TextBlockName \"carol\"", shown);
                Assert.DoesNotContain("(disabled)", shown);
                // The only console output in the whole run is the first message box.
                Assert.Equal("[MessageBox] no ranking data" + System.Environment.NewLine, session.Output.ToString());

                // Closing writes nothing, and the error output stays empty throughout.
                Assert.Equal("", session.Run("click ButtonClose"));
                Assert.Equal("", session.Errors.ToString());
            }
        }
    }
}
