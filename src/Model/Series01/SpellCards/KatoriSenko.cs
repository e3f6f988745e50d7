/*
 * A spell card whose shooting state repeats a 160-frame cycle. For the first 62 frames it lays a
 * spiral of four bullets per frame around the first entry of ObjData.Instance._substanceArray, and
 * for the rest of the cycle it drifts that enemy sideways. Each cycle flips the spiral's turning
 * direction and advances moveFlag, which chooses the drift side. Moving and Gyuin are handled the
 * same way as in FiveWay, and enemy.Time drops by one on each shooting frame.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using ThreeMinutesShooting.Model.EnemyBullets;
using ThreeMinutesShooting.Sprite.EnemyBullet;
using ThreeMinutesShooting.Sprite.Series01;
using ThreeMinutesShooting.Sprite.Effect;

namespace ThreeMinutesShooting.Model.Series01.SpellCards
{
    public class KatoriSenko : SpellCard
    {
        public override string Name
        {
            get { return "Katorisenkou"; }
        }

        Random random;
        public override int GetLifeMax()
        {
            return 1600;
        }

        double radian = 0;
        double radius;
        bool clockwise;

        int moveFlag = 1;

        public KatoriSenko(Enemy enemy)
            : base(enemy)
        {
            count = 40 * 60;
            Point startposition;
            startposition = new Point();
            startposition.X = GameScreen.Instance.Stage.Width / 2;
            startposition.Y = 150;
            startpositions.Add(startposition);
            haveGyuin = true;
            Substances = ObjData.Instance._substanceArray;
            random = new Random();
            clockwise = false;
        }

        public override void Update()
        {
            if (status == SpellCard.Status.Moving)
            {
                UpdateMoving();

            }
            else if (status == SpellCard.Status.Gyuin)
            {
                if (substatus == 0)
                {
                    Effect effect = new Effect(Effect.Type.EnemyCaracterImage);
                    effect.position = SpellCard.ImageStartPoint;
                    UserControl view = new EnemyCharacterImage(effect);
                    ObjData.Instance._effectArray.Add(effect);
                    GameScreen.Instance.AddEffect(view);
                }
                Gyuin();

                if (status == SpellCard.Status.Gyuin)
                {
                    substatus++;
                }
            }
            else if (status == SpellCard.Status.Shooting)
            {

                int frame = substatus % 160;
                if (frame == 0)
                {
                    // Frame 0 resets the spiral to radius 5 at angle 0, flips the turn direction
                    // and steps moveFlag through 0 to 3; starting from its initial value of 1, the
                    // sequence is 2, 3, 0, 1.
                    radian = 0;
                    radius = 5;
                    clockwise = !clockwise;
                    moveFlag = (moveFlag + 1) % 4;
                }

                //高速回転ブレンドによる回転部分
                if (frame < 31 + 31)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        // The radius grows by 0.5 per bullet, or 2 per frame, so after the 62
                        // spiral frames it reaches 5 + 62 * 2 = 129.
                        radius += 0.5;
                        if (clockwise)
                        {
                            // Each bullet turns 5.5 degrees plus a random jitter of up to 0.1
                            // radian.
                            radian += 5.5 * Math.PI / 180 + random.NextDouble() * 0.1;
                        }
                        else
                        {
                            radian -= 5.5 * Math.PI / 180 + random.NextDouble() * 0.1;
                        }
                        //角度付けすごい。でも回転マジすごい。
                        BulletKatoriSenko bullet = new BulletKatoriSenko();
                        // The stop frames shrink by 2 per spawn frame: frame 0 gives 220, 240 and
                        // 242, and frame 61 gives 98, 118 and 120.
                        bullet.StopFrame1 = 220 - frame * 2;
                        bullet.StopFrame2 = 240 - frame * 2;
                        bullet.StopFrame3 = 242 - frame * 2;
                        // Each bullet is placed on the spiral relative to the enemy's current
                        // position, with its radian set to the spiral angle and a random speed
                        // from 1.8 to 2.8.
                        bullet.position.Y = Math.Sin(radian) * radius + Substances[0].position.Y;
                        bullet.position.X = Math.Cos(radian) * radius + Substances[0].position.X;
                        bullet.speed = 1.8 + random.NextDouble();
                        bullet.radian = radian;
                        bullet.SetCollision(EnemyBulletNormal.Type.maru);
                        ObjData.Instance._enemybulletArray.Add(bullet);
                        UserControl view = new Maru(bullet);

                        GameScreen.Instance.Bullets.Children.Add(view);

                        // One spawn effect is made per frame, at the first bullet's position.
                        if (i == 0)
                        {//ぼーん

                            Effect effect = new Effect(Effect.Type.BulletBorn);
                            effect.position = bullet.position;
                            view = new BulletBorn(effect);
                            ObjData.Instance._effectArray.Add(effect);
                            GameScreen.Instance.AddEffect(view);
                        }

                    }
                }
                else
                {//移動パターン
                    double speed = 0;

                    // Speed is 0.8 for frames 90 to 99, 1.2 for frames 100 to 119 and 0 otherwise,
                    // so each cycle drifts 10 * 0.8 + 20 * 1.2 = 32 pixels.
                    if (frame >= 30 + 30 + 30 && 30 + 30 + 30 + 10 > frame)
                    {
                        speed = 0.8;
                    }
                    else if (frame >= 30 + 30 + 30 + 10 && 30 + 30 + 30 + 10 + 20 > frame)
                    {
                        speed = 1.2;
                    }

                    // moveFlag 0 and 1 move right while 2 and 3 move left, so two cycles to the
                    // left are followed by two to the right and the drift cancels out.
                    if (moveFlag < 2)
                    {
                        Substances[0].position.X += speed;
                    }
                    else
                    {
                        Substances[0].position.X -= speed;
                    }
                }

                enemy.Time = enemy.Time - 1;

                if (status == SpellCard.Status.Shooting)
                {
                    substatus++;
                }
            }
        }
    }
}
