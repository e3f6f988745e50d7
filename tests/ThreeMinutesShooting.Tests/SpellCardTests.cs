using System.Linq;
using ThreeMinutesShooting.Model;
using Xunit;

namespace ThreeMinutesShooting.Tests
{
    // How the boss's cards change, on life or on time, and what a change gives.
    public class SpellCardTests
    {
        /// <summary>
        /// Read on each use; it becomes null once the last card is beaten.
        /// </summary>
        private static Enemy Boss => ObjData.Instance._enemy;

        // The game started with a player no bullet hits or grazes, so that only the cards count.
        private static Session Untouchable()
        {
            var session = new Session();
            session.Play();
            ObjData.Instance._player.hit.IsToCheck = false;
            ObjData.Instance._player.graze.IsToCheck = false;
            return session;
        }

        // Frames until the card has moved in (and shown its cut-in) and shoots: then it has its life.
        private static void UntilShooting(Session session)
        {
            while (Boss.Life == 0) session.Run("frames 1");
        }

        private static ulong Score(Session session)
        {
            // 300 frames first, so points still being added have reached the shown score.
            session.Run("frames 300");
            return ulong.Parse(Session.Game.ScoreText.Text.Replace(",", ""));
        }

        private static void Shoot(Model.Object target)
        {
            var shot = new PlayerShot();
            shot.position = target.position;
            // Offset by the shot's own speed, so its first frame's move brings it onto the target.
            shot.position.Y += shot.speed;
            ObjData.Instance._bulletArray.Add(shot);
        }

        [Fact]
        public void BeatingAGyuinCardTurnsItsBulletsIntoPointItemsAndAddsItsBonus()
        {
            var session = Untouchable();
            Boss.Life = 0;
            // Beating the opening card gives no bonus.
            Assert.DoesNotContain("YouGotABonus", session.Run("frames 1"));
            UntilShooting(session);
            // The cut-in rises for three seconds, past the card's short entrance.
            Assert.Contains("EnemyCharacterImage", session.Run("frames 30"));
            var bullets = ObjData.Instance._enemybulletArray.Count;

            Boss.Life = 0;
            var shown = session.Run("frames 1");
            Assert.Contains("TextBlock TextBonusPoint \"16,000,000\"", shown);
            // Every enemy bullet on screen turns into one point item.
            Assert.Equal(bullets, shown.Split('\n').Count(line => line.Trim() == "PointItem"));
            Assert.Empty(ObjData.Instance._enemybulletArray);

            // The farthest item homes in at most 10 px a frame.
            var player = ObjData.Instance._player.position;
            System.Func<Model.Object, double> distance = o => System.Math.Sqrt((o.position.X - player.X) * (o.position.X - player.X) + (o.position.Y - player.Y) * (o.position.Y - player.Y));
            var item = ObjData.Instance._itemArray.OrderBy(distance).Last();
            for (int frame = 0; frame < 10; frame++)
            {
                var before = distance(item);
                session.Run("frames 1");
                Assert.InRange(before - distance(item), -0.001, 10.001);
            }
            // From its 21st frame it homes in 15 px a frame.
            session.Run("frames 10");
            var last = distance(item);
            session.Run("frames 1");
            Assert.Equal(15, last - distance(item), 3);

            // The items fly to the player, whose hit circle picks them up.
            ObjData.Instance._player.hit.IsToCheck = true;
            session.Run("frames 60");
            ObjData.Instance._player.hit.IsToCheck = false;
            Assert.Empty(ObjData.Instance._itemArray);
            // Each point item is worth 100, so the score is 16,000,000 + 100 × bullets.
            Assert.Equal(16000000ul + 100ul * (ulong)bullets, Score(session));
        }

        [Fact]
        public void ACardWhoseTimeRunsOutGivesItsBonusOnlyWhenItIsToBeLastedOut()
        {
            var session = Untouchable();
            Boss.Life = 0;
            UntilShooting(session);
            // The second card, Katorisenkou, runs out on the next frame with no bonus, and the
            // third card, nameless, follows.
            Boss.Time = 1;
            var shown = session.Run("frames 1");
            Assert.DoesNotContain("YouGotABonus", shown);
            Assert.Equal("nameless", Session.Game.SpellCardName.Text);

            // Each assignment moves on one card at once, with no frames in between: nameless, then
            // Moe^2Kyun, then CatScratchClub, then Guru^2 Pyun^2.
            for (int card = 0; card < 3; card++) Boss.Life = 0;
            Assert.Equal("Guru^2 Pyun^2", Session.Game.SpellCardName.Text);
            session.Run("frames 100");
            UntilShooting(session);
            Boss.Time = 1;

            // Guru^2 Pyun^2 is to be lasted out, so its timeout gives 1,500,000.
            Assert.Contains("TextBlock TextBonusPoint \"1,500,000\"", session.Run("frames 1"));

            // The last card runs out in a frame where a shot hits the body: the game is cleared.
            for (int card = 0; card < 2; card++) Boss.Life = 0;
            Assert.Equal("Ohanami", Session.Game.SpellCardName.Text);
            UntilShooting(session);
            Boss.Time = 1;
            Shoot(ObjData.Instance._substanceArray[0]);
            session.Run("frames 1");
            Assert.Contains("Ending", session.Run("frames 151"));
            Assert.Equal("", session.Errors.ToString());
        }

        [Fact]
        public void ShotsScoreTwoHundredOnTheBodyAndOneHundredOnTheCatsThatEndTheGameOnContact()
        {
            var session = Untouchable();
            UntilShooting(session);
            var before = Score(session);

            Shoot(ObjData.Instance._substanceArray[0]);
            session.Run("frames 1");
            // Read right after one shot, so 990 is the card's life less that one shot.
            Assert.Equal(990, Boss.Life);
            Assert.Equal(before + 200, Score(session));

            for (int card = 0; card < 4; card++) Boss.Life = 0;
            Assert.Equal("CatScratchClub", Session.Game.SpellCardName.Text);
            UntilShooting(session);
            // The boss's big aimed bullet comes with a cat's every 40 frames.
            Assert.Contains("Omaru", session.Run("frames 1"));
            before = Score(session);
            Shoot(ObjData.Instance._enemyobjectArray[0]);
            session.Run("frames 1");

            // A shot on a cat takes life from the boss as well, but scores only 100.
            Assert.Equal(1590, Boss.Life);
            Assert.Equal(before + 100, Score(session));

            // The player runs into a cat in the frame its shot beats the card, with a bullet on screen
            // to turn into a point item: the game is over.
            ObjData.Instance._player.hit.IsToCheck = true;
            // The player is put on the cat, so both contact and the card's defeat fall in one
            // frame.
            ObjData.Instance._player.position = ObjData.Instance._enemyobjectArray[0].position;
            Session.Bullet(0, 0);
            // With 10 life left, the single shot beats the card.
            Boss.Life = 10;
            Shoot(ObjData.Instance._enemyobjectArray[0]);
            session.Run("frames 1");
            // The contact removes the player even though the card was beaten in the same frame.
            Assert.Null(ObjData.Instance._player);
            Assert.Contains("GameOver01Image", session.Run("frames 60"));
            Assert.Equal("", session.Errors.ToString());
        }

        [Fact]
        public void GrazeBonusIsCappedThenFallsAwayToZeroAndTheScoreShowsWhole()
        {
            var session = new Session();
            session.Play();
            var player = ObjData.Instance._player;
            // Sixty bullets sit in graze range at once.
            for (int i = 0; i < 60; i++) Session.Bullet(player.position.X + 10, player.position.Y);

            var shown = session.Run("frames 1");
            Assert.Contains("TextBlock GrazeCountText \"60\"", shown);
            // Sixty grazes at 60 each would be 3,600; the bonus stops at 3,000.
            Assert.Contains("TextBlock GrazeBonusText \"3,000\"", shown);
            player.graze.IsToCheck = false;
            Assert.Contains("TextBlock GrazeBonusText \"3,000\"", session.Run("frames 5"));
            // The bonus holds for 5 frames, then falls 10 a frame. From 3,000 that takes 300
            // frames, well inside the 400 below.
            Assert.Contains("TextBlock GrazeBonusText \"2,990\"", session.Run("frames 1"));
            shown = session.Run("frames 400");

            Assert.Contains("TextBlock GrazeBonusText \"0\"", shown);
            Assert.Contains("TextBlock ScoreText \"106,500\"", shown);
            // Once the score passes 10,000 the high score follows it.
            Assert.Contains("TextBlock HiScoreText \"106,500\"", shown);
        }
    }
}
