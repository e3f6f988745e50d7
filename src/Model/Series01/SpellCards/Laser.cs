/*
 * Runs a laser spell card with a life of 1200 and a bonus of 1000000, starting at the top center
 * of the stage. Update is a state machine on status. Moving delegates to UpdateMoving. Gyuin adds
 * a character-image effect when substatus is 0 and then calls Gyuin. Shooting overlaps three
 * bullet patterns. Each pattern is timed from substatus and speeds up once enemy life falls below
 * half of LifeMax. Every Shooting frame ends by taking 1 from enemy.Time and advancing substatus.
 * All patterns are fired from the first object in Substances, which the constructor points at the
 * shared substance array.
 */
using System.Windows;
using GameHelper;
using System.Linq;
using System.Linq.Expressions;

using ThreeMinutesShooting.Sprite;
using System.Windows.Controls;
using ThreeMinutesShooting.Data;
using ThreeMinutesShooting.Sprite.EnemyBullet;
using ThreeMinutesShooting.Sprite.Series01;

using ThreeMinutesShooting.Model.EnemyBullets;
namespace ThreeMinutesShooting.Model.Series01.SpellCards {
    public class Laser : SpellCard {
        private enum LaserImage {
            top,
            mid,
            bottom
        };

        public override int GetLifeMax() {
            return 1200;
        }

        public override uint GetBonus() {
            return 1000000;
        }

        public override string Name {
            get {
                return "Laser beeee";
            }
        }

        public Laser(Enemy enemy)
            : base(enemy) {
            count = 2400;
            System.Windows.Point p = new System.Windows.Point();
            p.X = GameScreen.Instance.Stage.Width / 2.0;
            p.Y = 100;
            startpositions.Add(p);

            haveGyuin = true;
            Substances = ObjData.Instance._substanceArray;

        }

        private int laserstatus;
        
        System.Random random = new System.Random();

        double posX = 30.0;

        public override void Update() {
            if (status == Status.Moving)
                UpdateMoving();
            else if (status == Status.Gyuin) {
                if (substatus == 0) {
                    Effect effect = new Effect(Effect.Type.EnemyCaracterImage);
                    effect.position = ImageStartPoint;
                    UserControl uc = new Sprite.Series01.EnemyCharacterImage(effect);
                    ObjData.Instance._effectArray.Add(effect);
                    GameScreen.Instance.AddEffect(uc);
                }
                Gyuin();
            } else if (status == Status.Shooting) {
                // Every 60th frame (substatus 0, 60, 120, and so on) adds one rotating
                // BulletLaser01 just above the stage, at Y = -20. posX is set to one fifth of the
                // stage width.
                if(substatus%60==0){
                BulletLaser01 b = new BulletLaser01();
                b.position.Y = -20.0;
                posX = GameScreen.Instance.Stage.Width / 5.0;
                // laserstatus cycles from 0 to 3. Cases 0 and 1 place X at random in the first
                // fifth, and cases 2 and 3 in the last fifth. With a width of 500, case 2 gives X
                // between 400 and 500, so two lasers fall on the left and then two on the right.
                switch (laserstatus) {
                case 0:
                    b.position.X = posX * random.NextDouble() + posX * 0;
                    break;
                case 1:
                    b.position.X = posX * random.NextDouble() + posX * 0;
                    break;
                case 2:
                    b.position.X = posX * random.NextDouble() + posX * 4;
                    break;
                case 3:
                    b.position.X = posX * random.NextDouble() + posX * 4;
                    break;
                }
                laserstatus = ++laserstatus % 4;
                if (enemy.Life < enemy.LifeMax / 2) {
                    b.speed = 2.4;
                } else {
                    b.speed = 1.80;
                }

                // Turns 2 degrees per frame, in radians. The direction is chosen at random with
                // equal odds.
                b.rotateSpeed = System.Math.PI / 180 * 2.0;
                int x = random.Next(2);
                if (x == 0) {
                    b.type = BulletLaser01.Type.AntiClockwise;
                } else {
                    b.type = BulletLaser01.Type.Clockwise;
                }

                ObjData.Instance._enemybulletArray.Add(b);
                Laser01 uc = new Laser01(b);
                uc.Color = Laser01.LaserColor.orange;
                GameScreen.Instance.AddBulletUserControl(uc);                    //消しちゃダメだせば
                }
                
                // Fires on frames 0, 4, 8 and so on up to 24 of each 120-frame cycle, which is 7
                // volleys. The first volley uses the top image and the last the bottom image, and
                // the ones between use the middle image, so together they read as one segmented
                // beam. Each volley fires two fans of 7 bullets, 9° apart, centered on 45° and
                // 135°.
                if (substatus % 4 == 0 && substatus%120<25){                             //時間をずらして発射
                    int way = 9;
                    int centerangle;
                    int spreadAngle = 0;
                    for (int i = 0; i < 2; i++) {
                        way = 7;
                        spreadAngle = 9;
                        if (i == 0)
                            centerangle = 45;
                        else if (i == 1)
                            centerangle = 135;
                        else
                            break;
                        double speed;
                        if (enemy.Life < enemy.LifeMax / 2) {
                            speed = 3.4;
                        } else {
                            speed = 2.9;
                        }
                        LaserImage imagetype;
                        if (substatus%120 == 0)
                            imagetype = LaserImage.top;
                        else if (substatus%120 ==24)
                            imagetype = LaserImage.bottom;
                        else
                            imagetype = LaserImage.mid;
                        
                        shoot(imagetype, speed, centerangle, way, spreadAngle,LaserColor.Orange);
                    }
                }//if文
                // Uses a 39-frame cycle and fires when t is 0, 4, 8 or 12, which is 4 volleys
                // making one cyan beam centered on -90°.
                int t = substatus % 39;
                if (t % 4 == 0 && substatus%39<13) {                             //時間をずらして発射
                
                    int way = 7;
                    int spreadAngle = 4;
                    int centerangle;
                    // Speed is chosen only when t is 0, so all segments of one beam share a speed.
                    if (t == 0) {
                        if (enemy.Life < enemy.LifeMax / 2) {
                            centerLaserSpeed = 3.2;
                        } else {
                            centerLaserSpeed = 2.9;
                        }
                    }
                        centerangle = -90;
                        LaserImage imagetype;
                        if (t == 0)
                            imagetype = LaserImage.top;
                        else if (t == 12)
                            imagetype = LaserImage.bottom;
                        else
                            imagetype = LaserImage.mid;
                        if (t == 0) {
                            // Gives a whole-degree offset from -2 to 2, which all volleys in the
                            // same cycle reuse.
                            upperLaserrandomAngle = random.Next(5) - 2;
                        }
                        shoot(imagetype, centerLaserSpeed, centerangle + upperLaserrandomAngle, way, spreadAngle,LaserColor.Cyan);
                    
                }//if文

                enemy.Time -= 1;
                substatus++;
            }
        }
        /// <summary>
        /// These values are kept as fields so that choices made when t is 0 still apply on the
        /// later frames of the cycle.
        /// </summary>
        private int upperLaserrandomAngle;
        double centerLaserSpeed;

        /// <summary>
        /// Adds way BulletBound bullets at the first substance's position, using the gari2laser
        /// collision. Bullet i points at centerangle + (i - way/2) * spreadAngle degrees, converted
        /// to radians. With way 7, spread 9 and center 45, way/2 is 3, so the fan covers 18° to
        /// 72°. Each bullet gets the top, middle or bottom laser sprite in the given color. First()
        /// throws if Substances is empty.
        /// </summary>
        private void shoot(LaserImage imagetype,double speed, int centerangle, int way, int spreadAngle,Sprite.EnemyBullet.LaserColor laserColor) {
                for (int i = 0; i < way; i++) {
                BulletBound b = new BulletBound();
                b.position = Substances.First().position;
                if (enemy.Life < enemy.LifeMax / 2) {
                    b.speed = speed;
                } else {
                    b.speed = speed;
                }
                //ラジアンに直すみたいです．

                b.radian = System.Math.PI / 180 * (centerangle + (i - way / 2) * spreadAngle);
                b.SetCollision(EnemyBulletNormal.Type.gari2laser);
                ObjData.Instance._enemybulletArray.Add(b);
                UserControl uc;
                switch (imagetype) {
                case LaserImage.top:
                    uc = new LaserGari2Top(b);
                    ((LaserGari2Top)uc).Color = laserColor;
                    break;
                case LaserImage.bottom:
                    uc = new LaserGari2Btm(b);
                    ((LaserGari2Btm)uc).Color = laserColor;
                    break;
                case LaserImage.mid:
                    uc = new LaserGari2Mid(b);
                    ((LaserGari2Mid)uc).Color = laserColor;
                    break;
                default:
                    uc = null;
                    break;
                }
                GameScreen.Instance.AddBulletUserControl(uc);                    //消しちゃダメだせば
            }
        }//private void shoot

    }//class
}
