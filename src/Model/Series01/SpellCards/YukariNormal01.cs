/*
 * This spell card streams violet uroko bullets at the player in 100-frame cycles. At frame 0 of a
 * cycle it aims at the player and plays the shot sound once. Then every 4 frames up to frame 44 it
 * fires a three-bullet volley, each one faster than the one before. As in Normal02, Update only
 * moves the boss until the status is Shooting, and each shooting frame takes one from enemy.Time.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using ThreeMinutesShooting.Model.EnemyBullets;
using ThreeMinutesShooting.Sprite.EnemyBullet;

namespace ThreeMinutesShooting.Model.Series01.SpellCards
{
    /// <summary>
    /// 自機狙いの鱗弾を、だんだん速くしながら流し続ける通常攻撃
    /// </summary>
    public class YukariNormal01 : SpellCard
    {
        /// <summary>
        /// With i from -1 to 1 the three bullets sit 0.15 rad (about 8.6 degrees) apart, 0.3 rad
        /// from edge to edge.
        /// </summary>
        private const double anglebullets = 0.15;

        public override string Name
        {
            get { return "nameless"; }
        }

        public override int GetLifeMax()
        {
            return 1200;
        }

        double radian = Math.PI / 2;

        public YukariNormal01(Enemy enemy)
            : base(enemy)
        {
            count = 40 * 60;
            startpositions.Add(new Point(GameScreen.Instance.Stage.Width / 2, 100));
            haveGyuin = false;
            Substances = ObjData.Instance._substanceArray;
        }

        public override void Update()
        {
            if (status == SpellCard.Status.Moving)
            {
                UpdateMoving();
            }
            else if (status == SpellCard.Status.Shooting)
            {
                // Cycle position: substatus 230 gives frame 30.
                int frame = substatus % 100;
                if (frame == 0)
                {
                    radian = Math.Atan2(ObjData.Instance._player.position.Y - Substances[0].position.Y, ObjData.Instance._player.position.X - Substances[0].position.X);
                    // One sound a cycle here, at the aiming frame, rather than one per volley.
                    GameScreen.Instance.PlaySound(GameScreen.SE.EnemyShoot02);
                }

                // Frames 0, 4, ... 44 give 12 volleys, 36 bullets a cycle, all on the frame-0 aim;
                // frames 48 to 99 are quiet.
                if (frame % 4 == 0 && frame < 48)
                {
                    for (int i = -1; i <= 1; i++)
                    {
                        EnemyBulletNormal bullet = new EnemyBulletNormal();
                        bullet.position = Substances[0].position;
                        // Speed grows with the frame in the cycle: 2 at frame 0, 3 at frame 20,
                        // 4.2 at frame 44; it starts again at 2 in the next cycle.
                        bullet.speed = 2 + frame * 0.05;
                        bullet.radian = radian + i * anglebullets;
                        bullet.BulletColors = EnemyBullet.BulletColor.Violet;
                        bullet.SetCollision(EnemyBulletNormal.Type.uroko);
                        ObjData.Instance._enemybulletArray.Add(bullet);
                        UserControl view = new Uroko(bullet);
                        GameScreen.Instance.AddBulletUserControl(view);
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
