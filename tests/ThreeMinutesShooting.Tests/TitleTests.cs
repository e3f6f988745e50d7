using Xunit;

namespace ThreeMinutesShooting.Tests
{
    public class TitleTests
    {
        [Fact]
        public void FreshStoreStartsOnTitleWithDefaultHighScore()
        {
            var session = new Session();

            var shown = session.Run();

            Assert.Contains("Button StartButton \"Start\"", shown);
            Assert.Contains("TextBlock HighScoreText \"10,000\"", shown);
            Assert.Equal("", session.Errors.ToString());
        }
    }
}
