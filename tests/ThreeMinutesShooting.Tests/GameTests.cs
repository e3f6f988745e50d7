/*
 * Each test starts a new Session, and most go straight to play. The tests then feed key, click and
 * frame commands and check the returned text, whose lines read like TextBlock TimeText "3:00.00".
 * Some tests check the game's objects through ObjData.Instance instead. Several turn off the
 * player's hit or graze check, so that enemy bullets cannot end or disturb a long run.
 */
using System.IO.IsolatedStorage;
using System.Linq;
using GameHelper.Data;
using ThreeMinutesShooting.Model;
using Xunit;

namespace ThreeMinutesShooting.Tests
{
    // The game's jobs, driven through the host as a player drives them.
    public class GameTests
    {
        /// <summary>
        /// Read through ObjData.Instance at each use, so it gives the player of the session now
        /// running.
        /// </summary>
        private static Player Player => ObjData.Instance._player;

        [Fact]
        public void StartShowsGameStartForSixtyFramesThenPlayBegins()
        {
            var session = new Session();

            Assert.Contains("GameStart", session.Run("down Space"));
            // 58 frames after Space still show Game Start; the 2 frames below end it, 60 frames in
            // all.
            Assert.Contains("TextBlock TextGameStart \"Game Start\"", session.Run("up Space", "frames 58"));
            var shown = session.Run("frames 2");

            Assert.DoesNotContain("GameStart", shown);
            Assert.Contains("TextBlock TimeText \"3:00.00\"", shown);
            Assert.Contains("TextBlock SpellCardName \"nameless\"", shown);
            // The clock shows 3:00.00 at the start, and 40 matches a card count of 40 * 60 frames
            // at 60 frames a second.
            Assert.Contains("TextBlock SpellCardTime \"40\"", shown);
            Assert.Contains("TextBlock HiScoreText \"10,000\"", shown);
        }

        [Fact]
        public void ArrowKeysMoveThePlayerAndShiftSlowsIt()
        {
            var session = new Session();
            session.Play();
            var x = Player.position.X;
            var y = Player.position.Y;

            session.Run("down Left", "frames 10");
            // 10 frames of Left move 30, 3 a frame.
            Assert.Equal(x - 30, Player.position.X, 6);
            session.Run("down Shift", "frames 10", "up Shift", "up Left", "down Up", "frames 10", "up Up");

            // With Shift the next 10 frames add only 13, 1.3 a frame, for 43 in all; then 10
            // frames of Up move 30.
            Assert.Equal(x - 43, Player.position.X, 6);
            Assert.Equal(y - 30, Player.position.Y, 6);
        }

        [Fact]
        public void HeldSpaceFiresFiveWayShotsThatDrainTheSpellCard()
        {
            var session = new Session();
            session.Play();
            // Hits are off so that enemy bullets cannot end the 300-frame run.
            Player.hit.IsToCheck = false;

            var shown = session.Run("down Space", "frames 1");
            // One frame with Space held is expected to give five PlayerShot sprites.
            Assert.Equal(5, shown.Split('\n').Count(line => line.Trim() == "PlayerShot"));
            session.Run("frames 300");

            // After 300 frames of fire the enemy must be hurt but still alive on the first card,
            // and its time, 5 seconds off 40, must read between 30 and 39.
            Assert.InRange(ObjData.Instance._enemy.Life, 1, 999);
            Assert.InRange(Session.Game.EnemyLife.Width, 0.25, 249);
            Assert.Equal("nameless", Session.Game.SpellCardName.Text);
            Assert.InRange(int.Parse(Session.Game.SpellCardTime.Text), 30, 39);
        }

        [Fact]
        public void ABulletThroughTheGrazeCircleGrazesOnce()
        {
            var session = new Session();
            session.Play();
            // 10 to the right of the player: inside the graze range but outside the hit range.
            Session.Bullet(Player.position.X + 10, Player.position.Y);

            var shown = session.Run("frames 1");
            Assert.Contains("TextBlock GrazeCountText \"1\"", shown);
            Assert.Contains("TextBlock GrazeBonusText \"60\"", shown);
            Assert.Contains("Grazing", shown);
            // 20 more frames with the bullet still near must leave the count at 1, so a bullet
            // grazes only once.
            shown = session.Run("frames 20");

            Assert.Contains("TextBlock GrazeCountText \"1\"", shown);
            Assert.NotNull(Player);
        }

        [Fact]
        public void ABulletInTheHitCircleEndsTheGame()
        {
            var session = new Session();
            session.Play();
            Session.Bullet(Player.position.X, Player.position.Y);

            // The screen stays for 60 frames after the hit; the 61st shows the first game-over
            // image.
            Assert.Contains("GameScreen", session.Run("frames 60"));
            var shown = session.Run("frames 1");

            Assert.Contains("GameOver01Image", shown);
            // 60 is the graze bonus the same bullet earns, as in the graze test.
            Assert.Contains("TextBlock ScoreText \"60\"", shown);
            Assert.Equal("", session.Errors.ToString());
        }

        [Fact]
        public void WhenTheClockRunsDownToZeroTimeOverLeadsToGameOver()
        {
            var session = new Session();
            session.Play();
            Player.hit.IsToCheck = false;
            Player.graze.IsToCheck = false;

            session.Run("frames 10799");
            // 3:00.00 is 10800 frames at 60 a second, so after 10799 one frame is left, shown as
            // 0:00.01.
            Assert.Equal("0:00.01", Session.Game.TimeText.Text);
            var shown = session.Run("frames 1");
            Assert.Contains("TextBlock TimeText \"0:00.00\"", shown);
            Assert.Contains("TextBlock TextTimeOver \"Time Over\"", shown);
            // Time Over stays for 60 frames before the second game-over image.
            shown = session.Run("frames 60");

            Assert.Contains("GameOver02Image", shown);
            Assert.Equal("", session.Errors.ToString());
        }

        [Fact]
        public void BeatingTheNineCardsLeadsThroughEndingToGameOver()
        {
            var session = new Session();
            session.Play();
            Player.hit.IsToCheck = false;
            // A name is added only when it differs from the last one recorded, so two cards of the
            // same name in a row would show as one; here the nameless cards are never next to each
            // other.
            var cards = new[] { "nameless" }.ToList();

            session.Run("down Space");
            // Stops once the enemy object is gone after the last card, or after 10000 frames.
            for (int frame = 0; frame < 10000 && ObjData.Instance._enemy != null; frame++)
            {
                // Follow the boss, firing.
                var dx = ObjData.Instance._substanceArray[0].position.X - Player.position.X;
                // Holds the arrow toward the boss's x while it is more than 3 away and releases
                // both within 3.
                session.Run(dx > 3 ? "down Right" : "up Right", dx < -3 ? "down Left" : "up Left", "frames 1");
                if (Session.Game.SpellCardName.Text != cards.Last()) cards.Add(Session.Game.SpellCardName.Text);
            }
            Assert.Equal(new[] { "nameless", "Katorisenkou", "nameless", "Moe^2Kyun", "CatScratchClub", "Guru^2 Pyun^2", "nameless", "Laser beeee", "Ohanami" }, cards);
            // The game goes on for 150 frames before the ending.
            Assert.DoesNotContain("Ending", session.Run("frames 150"));
            Assert.Contains("Ending", session.Run("frames 1"));
            var shown = session.Run("frames 100");

            Assert.Contains("GameOver03Image", shown);
            Assert.Equal("", session.Errors.ToString());
        }

        [Fact]
        public void AHigherScoreIsSavedOnToTitleAndShown()
        {
            var session = new Session();
            session.Play();
            Session.Game.AddScore(25000);
            Session.Bullet(Player.position.X, Player.position.Y);
            // 25000 plus the 60 graze bonus makes 25,060; 61 frames reach the result screen.
            Assert.Contains("TextBlock TextBlockScore \"25,060\"", session.Run("frames 61"));

            var shown = session.Run("click BtnToTitle");
            Assert.Contains("TextBlock HighScoreText \"25,060\"", shown);
            Assert.Contains("TextBlock HiScoreText \"25,060\"", session.Run("click StartButton", "frames 1"));
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                Assert.True(store.FileExists(HighScore._fileName));
            // A new session started with freshStore false shows 25,060 at once, read back from the
            // stored file.
            Assert.Contains("TextBlock HighScoreText \"25,060\"", new Session(freshStore: false).Run());
        }
    }
}
