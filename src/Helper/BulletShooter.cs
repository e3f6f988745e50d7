/*
 * Runs one enemy barrage pattern frame by frame from a fixed point, and the caller calls Update
 * once per frame until it returns true. On the first call the shooter aims at the player. Every
 * call then dispatches on the bullet type's kind to a pattern method, which uses subStatus as its
 * frame counter. Each pattern creates EnemyBullet models and registers them in
 * ObjData.Instance._enemybulletArray. It adds a matching sprite to the screen's LayoutRoot and
 * sets IsEnd when its last frame is reached.
 */
using System;
using System.Windows;
using System.Windows.Media;
using ThreeMinutesShooting.Model;
using ThreeMinutesShooting.Sprite.Effect;
using ThreeMinutesShooting.Sprite.EnemyBullet;
using GameHelper;
using ThreeMinutesShooting.Data;
namespace ThreeMinutesShooting.Helper
{
    /// <summary>
    /// 敵弾の発射に用いる
    /// </summary>
    public class BulletShooter
    {
        /// <summary>
        /// 終了フラグ
        /// </summary>
        public bool IsEnd;
        /// <summary>
        /// 射撃の基本角度
        /// </summary>
        public double angle = 0;
        /// <summary>
        /// 発射のサブステータス
        /// </summary>
        public int subStatus = 0;
        public Point position;
        /// <summary>
        /// 発射する弾の数
        /// </summary>
        private int bulletnumShot;
        private BulletType bullettype;

        public BulletShooter(Point _position, BulletType _bullettype)
        {
            position = _position;
            bullettype = _bullettype;
        }

        /// <summary>
        /// 弾幕の更新が終了したならtrue
        /// </summary>
        public bool Update()
        {
            //一度だけのメソッドコール
            {
                if (subStatus == 0)
                {
                    // Aim is taken only on the first frame, so the whole pattern keeps that
                    // direction even if the player moves; Atan2(dy, dx) gives radians from the
                    // shooter to the player.
                    angle = Math.Atan2(ObjData.Instance._player.position.Y - position.Y, ObjData.Instance._player.position.X - position.X);
                }
            }

            //毎回のメソッドコール
            {
                switch (bullettype.kind)
                {
                    case BulletType.Kind.NORMAL:
                        shootNormal();
                        break;
                    case BulletType.Kind.EX01:
                        shootEx01();
                        break;
                    case BulletType.Kind.EX02:
                        shootEx02();
                        break;
                    case BulletType.Kind.EX03:
                        shootEx03();
                        break;
                }
            }
            // The counter is advanced after the pattern runs, so a pattern first sees subStatus 0,
            // which passes every modulo test and fires a volley at once.
            subStatus++;
            return IsEnd;
        }

        private void shootNormal()
        {//未拡張
        }

        /// <summary>
        /// EXの1番
        /// </summary>
        private void shootEx01()
        {
            // Every 10 frames this fires four Uroko bullets at speed 3. Their angle offsets are
            // whole radians apart and drift by 0.1 radian per volley; at subStatus 20, bullet 2
            // flies at angle - 10 + 2 + 0.2 = angle - 7.8.
            if (subStatus % 10 == 0)
            {
                EnemyBullet enemybullet = null;
                UIElement element = null;
                for (int i = 0; i < 4; i++)
                {
                    enemybullet = new EnemyBullet();
                    // Point is a struct, so each bullet takes its own copy of the shooter's
                    // position.
                    enemybullet.position = position;
                    element = new Uroko(enemybullet);
                    enemybullet.vector.x = Math.Cos((angle - 10) + i + subStatus * 0.01) * 3;
                    enemybullet.vector.y = Math.Sin((angle - 10) + i + subStatus * 0.01) * 3;
                    ObjData.Instance._enemybulletArray.Add(enemybullet);
                    // The sprite's constructor hooked the model's Moved event, so adding the
                    // sprite here is enough for it to follow the bullet.
                    GameScreen.Instance.LayoutRoot.Children.Add(element);
                }
            }


            // Every 15 frames this fires a four-bullet Omaru fan at speed 2, spaced 0.25 radian
            // from angle - 0.5 and turning 0.3 radian per volley; frames divisible by 30 fire both
            // volleys.
            if (subStatus % 15 == 0)
            {
                EnemyBullet enemybullet = null;
                UIElement element = null;
                for (int i = 0; i < 4; i++)
                {
                    enemybullet = new EnemyBullet();
                    enemybullet.position = position;
                    element = new Omaru(enemybullet);
                    enemybullet.vector.x = Math.Cos(angle - 0.5 + 0.25 * i - subStatus * 0.02) * 2;
                    enemybullet.vector.y = Math.Sin(angle - 0.5 + 0.25 * i - subStatus * 0.02) * 2;
                    ObjData.Instance._enemybulletArray.Add(enemybullet);
                    GameScreen.Instance.LayoutRoot.Children.Add(element);
                }
            }


            // 120 is divisible by both 10 and 15, so the last frame still fires both volleys
            // before the pattern ends.
            if (subStatus == 120)
            {
                IsEnd = true;
            }
        }

        /// <summary>
        /// EXの2番
        /// </summary>
        private void shootEx02()
        {
            //速度変化する流れ星
            if (subStatus % 10 == 0)
            {
                // The table is indexed by (subStatus / 10) % 10, so each volley takes the next
                // entry and the cycle repeats every 100 frames; at subStatus 30 the offset is 0.03
                // * 0.01 radian.
                double[] vector = { 0.01, 0.09, 0.02, 0.03, 0.1, 0.08, 0.04, 0.05, 0.06, 0, 4 };
                EnemyBullet enemybullet = null;
                UIElement element = null;
                for (int i = 0; i < 4; i++)
                {
                    enemybullet = new EnemyBullet();
                    enemybullet.position = position;
                    element = new Uroko(enemybullet);
                    enemybullet.vector.x = Math.Cos((angle - 10) + i + vector[(subStatus / 10) % 10] * 0.01) * 2;
                    enemybullet.vector.y = Math.Sin((angle - 10) + i + vector[(subStatus / 10) % 10] * 0.01) * 2;
                    ObjData.Instance._enemybulletArray.Add(enemybullet);
                    GameScreen.Instance.LayoutRoot.Children.Add(element);
                }
            }

            //狭まるしずくスプレッド。
            if (subStatus % 12 == 0)
            {
                EnemyBullet enemybullet = null;
                UIElement element = null;
                for (int i = 0; i < 4; i++)
                {
                    enemybullet = new EnemyBullet();
                    enemybullet.position = position;
                    element = new Omaru(enemybullet);
                    ((Omaru)element).Color = Omaru.OmaruColor.Purple;
                    enemybullet.vector.x = Math.Cos(angle - 0.5 + 0.25 * i - subStatus * 0.02) * 2;
                    enemybullet.vector.y = Math.Sin(angle - 0.5 + 0.25 * i - subStatus * 0.02) * 2;
                    ObjData.Instance._enemybulletArray.Add(enemybullet);
                    GameScreen.Instance.LayoutRoot.Children.Add(element);
                }
            }

            // 360 is a multiple of both 10 and 12, so the final frame fires both volleys as well.
            if (subStatus == 360)
            {
                IsEnd = true;
            }
        }

        /// <summary>
        /// EXの3番
        /// </summary>
        private void shootEx03()
        {
            Color red = Color.FromArgb(255, 255, 0, 0);
            Color yellow = Color.FromArgb(255, 255, 255, 0);
            Color yellow2 = Color.FromArgb(255, 128, 255, 0);
            Color green = Color.FromArgb(255, 0, 255, 0);
            Color blue = Color.FromArgb(255, 0, 0, 255);
            Color violet = Color.FromArgb(255, 255, 0, 255);
            Color violet2 = Color.FromArgb(255, 255, 0, 128);

            // Every 5 frames this fires a full ring of 18 Omaru bullets 20 degrees apart at speed
            // 2, starting from the direction opposite the player.
            if (subStatus % 5 == 0)
            {
                for (int i = 0; i < 18; i++)
                {
                    EnemyBullet enemybullet = null;
                    UIElement element = null;
                    enemybullet = new EnemyBullet();
                    enemybullet.position = position;
                    element = new Omaru(enemybullet);
                    double angle_ = angle - Math.PI;
                    enemybullet.vector.x = Math.Cos(angle_ - i * 20 * Math.PI / 180) * 2;
                    enemybullet.vector.y = Math.Sin(angle_ - i * 20 * Math.PI / 180) * 2;
                    ObjData.Instance._enemybulletArray.Add(enemybullet);
                    GameScreen.Instance.LayoutRoot.Children.Add(element);
                }
            }
            // Counting frames 0 through 360 in steps of 5, the pattern fires 73 ring volleys.
            if (subStatus == 360)
            {
                IsEnd = true;
            }
        }
    }
}
