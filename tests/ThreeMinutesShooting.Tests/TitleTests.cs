/*
 * Checks the title screen on a fresh isolated store, where no high score has been saved yet, so
 * 10,000 is shown.
 */
using Xunit;

namespace ThreeMinutesShooting.Tests
{
    public class TitleTests
    {
        [Fact]
        public void FreshStoreStartsOnTitleWithDefaultHighScore()
        {
            var session = new Session();

            // With no commands, Run only prints the current screen.
            var shown = session.Run();

            Assert.Contains("Button StartButton \"Start\"", shown);
            Assert.Contains("TextBlock HighScoreText \"10,000\"", shown);
            Assert.Equal("", session.Errors.ToString());
        }

        [Fact]
        public void HowToPlayShowsTheRulesAndGoesBackToTitle()
        {
            var session = new Session();

            var shown = session.Run("click ButtonHTP");
            Assert.Contains("HowToPlay", shown);
            Assert.Contains("Arrow keys: move. Hold Shift to move slowly.", shown);
            // The rules page replaces the title; it doesn't lie over it.
            Assert.DoesNotContain("StartButton", shown);
            shown = session.Run("click BtnToTitle");

            Assert.Contains("Button StartButton \"Start\"", shown);
            Assert.Contains("TextBlock HighScoreText \"10,000\"", shown);
        }

        [Fact]
        public void CheckingTheBgmBoxPlaysTheBellUntilItEnds()
        {
            var session = new Session();

            var shown = session.Run("click CheckBoxBGM");
            Assert.Contains("CheckBox CheckBoxBGM \"BGM\" (checked)", shown);
            Assert.Contains("MediaElement", shown);
            // One frame later the MediaElement is gone, because the bell has already ended.
            shown = session.Run("frames 1");

            Assert.DoesNotContain("MediaElement", shown);
            Assert.Equal("", session.Errors.ToString());
        }
    }
}
