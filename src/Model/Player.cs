/*
 * Models the player ship: each frame Update reads the keyboard, moves the ship, keeps it inside
 * the stage, fires a five-shot spread and then calls OnMoved. Movement speeds, graze radius and
 * hit radius are set once in the constructor from percentage boosts. Each fired shot is added to
 * ObjData's bullet list and, through a new Sprite.PlayerShot, to GameScreen's Bullets canvas.
 * shotInterval carries the fire cooldown from frame to frame, and Vector is the plain x/y pair
 * each object uses as its per-frame step.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GameHelper;
using GameHelper.Normal;
using ThreeMinutesShooting.Model.Collisions;

namespace ThreeMinutesShooting.Model
{
    public class Vector
    {
        public double x;
        public double y;
    }

    public class Player : Object
    {
        /// <summary>
        /// Cooldown in frames: it is set on firing and counted down at the end of every Update, so
        /// holding Space fires once every 10 frames.
        /// </summary>
        private const int Interval = 10;

        public KeyHandler keyHandler;

        public Collisions.CollisionCircle graze;

        public Collisions.CollisionCircle hit;

        /// <summary>
        /// ショットの間隔
        /// </summary>
        public int shotInterval;

        /// <summary>
        /// スローモーションを読んでいるかどうか
        /// </summary>
        public bool IsWithShift;

        public Player()
            : this(0, 0, 0)
        {
        }

        /// <summary>
        /// Angles in radians, turned into steps by PlayerShot through Cos and Sin; the middle
        /// entry, -π/2, points straight up on the Y-down stage and the other four fan out
        /// symmetrically to both sides.
        /// </summary>
        private double[] ShotWays = 
        {
            -1.7104226669544429,
            -1.6231562043547265,
            -Math.PI/2,
            -1.5184364492350666,
            -1.4311699866353502,
        };

        /// <summary>
        /// Start offsets from the ship for the five shots, paired by index with ShotWays; the two
        /// outer shots start 1 px higher.
        /// </summary>
        private Point[] shotPositions =
        {
            new Point(-6,-1),
            new Point(-4,0),
            new Point(0,0),
            new Point(4,0),
            new Point(6,-1)
        };

        private double slowSpeed = 1.3;

        private double normalSpeed = 3.0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Player(double BoostGraze,double BoostSpeed,double BoostHit)
            : base()
        {
             //軌道円の設定
            graze = new CollisionCircle(this);
            // The percent boost scales the base radius: BoostGraze 50 gives 19 × 1.5 = 28.5.
            graze.radius = 19.0 * ((100.0+BoostGraze)/100.0);

            shotInterval = 0;

            //当たり判定円の設定
            hit = new CollisionCircle(this);
            // BoostHit shrinks the hit circle: 50 gives 2 × 0.5 = 1.0, and 100 gives 0.
            hit.radius = 2.0 * ((100.0 - BoostHit) / 100.0);

            //移動速度
            slowSpeed *= (100.0 + BoostSpeed) / 100.0;
            // Both speeds scale by the same factor, e.g. BoostSpeed 20 turns 3.0 and 1.3 into 3.6
            // and 1.56.
            normalSpeed *= (100.0 + BoostSpeed) / 100.0;
        }

        /// <summary>
        /// 毎フレーム時間の経過を反映するメソッド
        /// </summary>
        public override void Update()
        {
            // Only Shift on its own counts; Shift held together with another modifier such as Ctrl
            // gives false.
            IsWithShift = Keyboard.Modifiers == ModifierKeys.Shift;

            //位置（ヒットしない位置）の計算

            bool isKeyPressY = true;
            bool isKeyPressX = true;

            // Up wins over Down and Left wins over Right when both are held, and an axis with no
            // key pressed gets zero speed.
            if (GameScreen.keyHandler.IsKeyPressed(Key.Up))
            {
                if (IsWithShift) vector.y = -slowSpeed;
                else vector.y = -normalSpeed;
            }
            else if (keyHandler.IsKeyPressed(Key.Down))
            {
                if (IsWithShift) vector.y = slowSpeed;
                else vector.y = normalSpeed;
            }
            else
            {
                vector.y = 0;
                //斜めに移動していなければ数値を戻す
                isKeyPressY = false;
            }

            if (keyHandler.IsKeyPressed(Key.Left))
            {
                if (IsWithShift) vector.x = -slowSpeed;
                else vector.x = -normalSpeed;
            }
            else if (keyHandler.IsKeyPressed(Key.Right))
            {
                if (IsWithShift) vector.x = slowSpeed;
                else vector.x = normalSpeed;
            }
            else
            {
                isKeyPressX = false;
                vector.x = 0;
            }

            // Scales diagonal moves by 0.7 so the step stays close to the straight speed: 3.0 on
            // each axis becomes 2.1, about 2.97 overall.
            if (isKeyPressX && isKeyPressY)
            {
                vector.x *= 0.7;
                vector.y *= 0.7;
            }

            position.X += vector.x;
            position.Y += vector.y;

            //ステージ内に表示されるようにリミッターで制限
            double container = 5;

            // Keeps the centre at least 5 px inside every edge; on a 400-wide stage X stays
            // between 5 and 395.
            if (position.X < 0 + container)
            {
                position.X = 0 + container;
            }
            else if (position.X > GameScreen.Instance.Stage.Width - container)
            {
                position.X = GameScreen.Instance.Stage.Width - container;
            }

            if (position.Y < 0 + container)
            {
                position.Y = 0 + container;
            }
            else if (position.Y > GameScreen.Instance.Stage.Height - container)
            {
                position.Y = GameScreen.Instance.Stage.Height - container;
            }

            //ショットを出す
            if (keyHandler.IsKeyPressed(Key.Space))
            {
                // Fires when the cooldown has run out, and also at once whenever the Bullets
                // canvas holds no children.
                if (shotInterval == 0 || GameScreen.Instance.Bullets.Children.Count == 0)
                {
                    shotInterval = Interval;
                    //複数のショットを作成
                    for (int i = 0; i < 5; i++)
                    {
                        var shot = new PlayerShot();
                        //Spriteへのリンクを作成
                        shot.position = position;
                        shot.position.X += shotPositions[i].X;
                        shot.position.Y += shotPositions[i].Y;
                        shot.radians = ShotWays[i];

                        // Each shot goes into the model list that is updated and gets a sprite on
                        // the Bullets canvas that is drawn.
                        ObjData.Instance._bulletArray.Add(shot);
                        shot.uielement = new Sprite.PlayerShot(shot);
                        GameScreen.Instance.Bullets.Children.Add(shot.uielement);
                    }
                    GameScreen.Instance.PlaySound(GameScreen.SE.Bullet);
                }
            }


            // Also runs on the frame that fired, so 10 becomes 9 and then counts to 0, and the
            // next shot comes ten frames later; the clamp stops the count at zero.
            shotInterval--;
            if (shotInterval < 0)
            {
                shotInterval = 0;
            }

            // Called after clamping and shooting, so listeners get this frame's final position and
            // IsWithShift.
            OnMoved(this);
        }
    }
}
