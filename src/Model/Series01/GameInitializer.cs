/*
 * Sets up a round. It installs a Boss as the enemy and places a Substance at the top centre of the
 * stage. It then adds an Enemy sprite bound to that Substance to the Chars layer.
 */
using ThreeMinutesShooting.Sprite.Series01;
using ThreeMinutesShooting.Model.Series01;

namespace ThreeMinutesShooting.Model.Series01
{
    public class GameInitializer
    {
        public static void InitializeGame()
        {
            ObjData.Instance._enemy = new Boss();
            

            var su=new Substance();
            ObjData.Instance._substanceArray.Add(su);
            su.position.X = GameScreen.Instance.Stage.Width / 2;
            su.position.Y = 20;

            var en = new ThreeMinutesShooting.Sprite.Series01.Enemy(su);
            GameScreen.Instance.Chars.Children.Add(en);
        }
    }
}
