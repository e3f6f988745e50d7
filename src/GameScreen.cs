/*
 * Runs one play session of a shooting game, one step per rendered frame. Initialize resets the
 * shared object store in ObjData.Instance, places the player, hooks CompositionTarget.Rendering
 * and shows a start overlay. GameLoop then drives a status machine: start, then normal play, then
 * clear, game over or time over. In normal play it updates every object, then runs the three
 * collision checks, then flushes the ObjData removal queues. The checks only queue objects for
 * removal, so no live list loses items while a loop walks it. The ending states hand off to
 * another page through the parent PageSwitcher and unhook the frame handler.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GameHelper;
using GameHelper.Data;
using ThreeMinutesShooting.Model;
using ThreeMinutesShooting.Sprite;
using ThreeMinutesShooting.Sprite.Effect;
using System.Windows.Threading;
using ThreeMinutesShooting.Model.Collisions;
using ThreeMinutesShooting.Model.Series01;
using System.Globalization;
using System.Threading;
using ThreeMinutesShooting.Screen;
using PlayerShot = ThreeMinutesShooting.Model.PlayerShot;
using PointItem = ThreeMinutesShooting.Model.PointItem;

namespace ThreeMinutesShooting {
    public partial class GameScreen : UserControl {
        /// <summary>
        /// MAX is not a playable sound; it counts the entries above it and sizes Soundnum.
        /// </summary>
        public enum SE {
            Grazing,
            Meow,
            Bullet,
            Bomb,
            EnemyShoot01,
            EnemyShoot02,
            Papyun,
            Explosion,
            MAX
        };
        private System.IO.Stream SoundGrazing;
        private System.IO.Stream SoundShootBullet;
        private System.IO.Stream SoundShootBGM;
        private System.IO.Stream SoundFall;
        private System.IO.Stream SoundPapyun;
        private System.IO.Stream SoundEnemyShoot01;
        private System.IO.Stream SoundEnemyShoot02;
        private System.IO.Stream SoundMeow;
        /// <summary>
        /// Per-kind count of sound instances started by PlaySound, indexed by (int)SE. PlaySound
        /// refuses a new one when a kind already has 4 counted, and the end or failure handlers
        /// count it back down.
        /// </summary>
        private int[] Soundnum = new int[(int)SE.MAX];
        /// <summary>
        /// Count of distinct enemy bullets grazed. Each bullet adds 1 at most because of its
        /// IsGrazed flag. It is shown in GrazeCountText.
        /// </summary>
        private int grazenum = 0;
        /// <summary>
        /// Frame counter inside the current status. Every BeTo* method resets it to 0, so each
        /// status measures its own delays (60 frames for start and game over, 120 and 150 for
        /// clear).
        /// </summary>
        private int substatus = 0;
        private Status status = Status.start;
        private int life;
        /// <summary>
        /// Gates GameLoop. It is false while the control has lost focus, so the game pauses instead
        /// of running unseen.
        /// </summary>
        private bool isMove = true;
        private int frame;
        public double stageWidth;
        public double stageHeight;
        public Boolean Bgm = false;
        private Score score = new Score();
        /// <summary>
        /// Remaining time in hundredths of a second, as TimeText formats it. 18000 is 3:00.00.
        /// </summary>
        private int time;
        /// <summary>
        /// Indexed by frame % 6. One full cycle subtracts 1+2+1+2+2+2 = 10. Starting from 18000,
        /// time reaches exactly 0 at frame 10800, which the time == 0 check in GameLoop depends on.
        /// </summary>
        private static int[] timeCount = { 1, 2, 1, 2, 2, 2 };
        /// <summary>
        /// Score as shown on screen. GameLoop moves it toward score.value in steps each frame, so
        /// the counter rolls up instead of jumping.
        /// </summary>
        private ulong score_disp = 0;
        /// <summary>
        /// Bonus added to the score on each new graze. It grows by 60, or 30 with Shift held, and
        /// is capped at GrazeBonusMax. Six frames after the last graze it starts falling by 10 per
        /// frame.
        /// </summary>
        private ulong GrazeBonus = 0;
        /// <summary>
        /// Base cap for GrazeBonus. Initialize scales it by BoostGrazeBonusMax.
        /// </summary>
        private ulong GrazeBonusMax = 3000;
        /// <summary>
        /// Base damage one player shot deals to the boss life pool. Initialize scales it by
        /// BoostShotPowerUp.
        /// </summary>
        private int PlayerShotDamage = 10;
        public static KeyHandler keyHandler;
        /// <summary>
        /// Frames left before GrazeBonus starts to decay. Each new graze sets it back to 6.
        /// </summary>
        int ElapseDecreaseGrazeBonus = 0;
        private double boostShotUp;
        private double boostSpeedUp;
        private double boostGrazeUp;
        private double boostHitDown;
        private double boostGrazeBonusMax;
        private int frameCount;
        public enum Status {
            start,
            normal,
            timeover,
            gameover,
            clear
        }
        /// <summary>
        /// Static handle to the active screen, set in Initialize, so code without a reference can
        /// reach PlaySound and the layer helpers.
        /// </summary>
        public static GameScreen Instance = null;
        /// <summary>
        /// Overlay currently placed on Stage. Change it only through the Display setter so the old
        /// overlay is removed from Stage.
        /// </summary>
        private UserControl display;

        /// <summary>
        /// Percent bonus, not a factor. Initialize multiplies the base damage by (100 + value) /
        /// 100, so it must be set before Initialize runs.
        /// </summary>
        public double BoostShotPowerUp {
            get { return boostShotUp; }
            set { boostShotUp = value; }
        }
        public double BoostSpeedUp {
            get { return boostSpeedUp; }
            set { boostSpeedUp = value; }
        }
        public double BoostGrazeUp {
            get { return boostGrazeUp; }
            set { boostGrazeUp = value; }
        }
        public double BoostHitDown {
            get { return boostHitDown; }
            set { boostHitDown = value; }
        }
        public double BoostGrazeBonusMax {
            get { return boostGrazeBonusMax; }
            set { boostGrazeBonusMax = value; }
        }

        /// <summary>
        /// Builds only the XAML tree. Initialize must still be called with the input parent before
        /// any frame runs.
        /// </summary>
        public GameScreen() {
            InitializeComponent();

        }
        /// <summary>
        /// Order matters here. The shared store and Instance are replaced before the player and
        /// game objects are created and registered into them.
        /// </summary>
        public void Initialize(FrameworkElement parent) {
            Bgm = false;

            // A fresh ObjData discards all object and removal lists from any earlier session, so a
            // new game starts empty.
            ObjData.Instance = new ObjData();
            Instance = this;
            for (int a = 0; a < (int)SE.MAX; a++) {
                Soundnum[a] = 0;
            }
            status = Status.start;
            substatus = 0;
            GrazeBonus = 0;
            frame = 0;

            time = 18000;
            // Caches the stage size for code that reads stageWidth and stageHeight.
            stageHeight = Stage.Height;
            stageWidth = Stage.Width;
            score.value = 0;

            // One life, so any single hit in Check1 ends the game.
            life = 1;
            SpellCardTime.Text = "";

            // From here GameLoop runs on every render. The handler stays attached until
            // Uninitialize or the game-over branch detaches it.
            CompositionTarget.Rendering += CompositionTarget_Rendering;
            GotFocus += new RoutedEventHandler(Game_GotFocus);
            LostFocus += new RoutedEventHandler(Game_LostFocus);

            // Keyboard input is read from the parent element, so keys work wherever focus sits
            // inside it.
            keyHandler = new KeyHandler(parent);

            // Integer cast truncates. With a boost of 25 the damage is 10 * 125 / 100 = 12.5,
            // which becomes 12.
            PlayerShotDamage = (int)(PlayerShotDamage * ((100 + BoostShotPowerUp) / 100));
            // With a boost of 50 the cap becomes 3000 * 150 / 100 = 4500.
            GrazeBonusMax = (ulong)(GrazeBonusMax * ((100 + BoostGrazeBonusMax) / 100));


            ObjData.Instance._player = new Model.Player();
            ObjData.Instance._player.keyHandler = keyHandler;
            // Player starts centred horizontally, 20 units above the stage bottom.
            ObjData.Instance._player.position.X = Stage.Width / 2;
            ObjData.Instance._player.position.Y = Stage.Height - 20;
            Sprite.Player pl = new Sprite.Player(ObjData.Instance._player);
            Instance.Chars.Children.Add(pl);
            //game全体の初期化
            GameInitializer.InitializeGame();

            // Start overlay. The start branch of GameLoop removes it after 60 frames.
            Display = new GameStart();
        }

        /// <summary>
        /// Called once per rendered frame, so game speed follows the render rate. Frames are
        /// skipped entirely while isMove is false.
        /// </summary>
        void CompositionTarget_Rendering(object sender, EventArgs e) {
            if (isMove) {
                GameLoop();
            }
        }
        void PlayerUpdate() {
            if (ObjData.Instance._player != null) {
                ObjData.Instance._player.Update();
            }
        }
        /// <summary>
        /// The boss updates first. When it reports isEnd, BeToClear runs and the minions and
        /// substances are not updated that frame.
        /// </summary>
        void EnemyUpdate() {
            if (ObjData.Instance._enemy != null) {
                ObjData.Instance._enemy.Update();
                if (ObjData.Instance._enemy.isEnd == true) {
                    BeToClear();
                    return;
                }
            }
            foreach (EnemyObject enemyobject in ObjData.Instance._enemyobjectArray) {
                enemyobject.Update();
            }
            foreach (EnemyObject subBossObject in ObjData.Instance._substanceArray) {
                subBossObject.Update();
            }
        }
        /// <summary>
        /// Steps each live player shot. Shots queued for removal are still updated until
        /// RemoveObjects runs.
        /// </summary>
        void BulletUpdate() {
            foreach (PlayerShot shot in ObjData.Instance._bulletArray) {
                shot.Update();
            }

        }
        void EnemyBulletUpdate() {
            int st1 = System.Environment.TickCount;
            foreach (EnemyBullet eb in ObjData.Instance._enemybulletArray) {
                eb.Update();
            }
            int st2 = System.Environment.TickCount;
            if (st2 - st1 > 16) {
                string.Format("{0}[ms]", st2 - st1);

            }
        }
        void EffectUpdate() {
            foreach (Effect effect in ObjData.Instance._effectArray) {
                effect.Update();
            }
        }
        void ItemUpdate() {
            foreach (Item item in ObjData.Instance._itemArray) {
                item.Update();
            }

        }

        /// <summary>
        /// Drains each removal queue filled by the checks and Update methods. Each object's UI
        /// element leaves its layer and the object leaves its live list, then the queue is cleared.
        /// It runs after all iteration in the frame, so no live list changes while being walked.
        /// </summary>
        void RemoveObjects() {
            //弾の削除
            if (ObjData.Instance._bulletArray2remove.Count != 0) {
                foreach (PlayerShot bullets2r in ObjData.Instance._bulletArray2remove) {
                    Bullets.Children.Remove(bullets2r.uielement);
                    ObjData.Instance._bulletArray.Remove(bullets2r);
                }
                ObjData.Instance._bulletArray2remove.Clear();
            }
            //敵の弾の削除
            if (ObjData.Instance._enemybulletArray2remove.Count != 0) {
                foreach (EnemyBullet enemybullets2r in ObjData.Instance._enemybulletArray2remove) {
                    RemoveBullet(enemybullets2r.uielement);
                    ObjData.Instance._enemybulletArray.Remove(enemybullets2r);
                }
                ObjData.Instance._enemybulletArray2remove.Clear();
            }
            //エフェクトの削除
            if (ObjData.Instance._effectArray2remove.Count != 0) {
                foreach (Effect effects2r in ObjData.Instance._effectArray2remove) {
                    RemoveEffect(effects2r.uielement);
                    ObjData.Instance._effectArray.Remove(effects2r);
                }
                ObjData.Instance._effectArray2remove.Clear();
            }

            //敵雑魚の削除
            if (ObjData.Instance._enemyobjectArray2remove.Count != 0) {
                foreach (EnemyObject enemyobject2remove in ObjData.Instance._enemyobjectArray2remove) {
                    Chars.Children.Remove(enemyobject2remove.uielement);
                    ObjData.Instance._enemyobjectArray.Remove(enemyobject2remove);
                }
                ObjData.Instance._enemyobjectArray2remove.Clear();
            }
            //エネルギー体(その他)の削除
            if (ObjData.Instance._substanceArray2remove.Count != 0) {
                foreach (EnemyObject substance2remove in ObjData.Instance._substanceArray2remove) {
                    Chars.Children.Remove(substance2remove.uielement);
                    ObjData.Instance._substanceArray.Remove(substance2remove);
                }
                ObjData.Instance._substanceArray2remove.Clear();
            }
            //アイテムの削除
            if (ObjData.Instance._itemArray2remove.Count != 0) {
                foreach (Item item2remove in ObjData.Instance._itemArray2remove) {
                    RemovePointItem(item2remove.uielement);
                    ObjData.Instance._itemArray.Remove(item2remove);
                }
                ObjData.Instance._itemArray2remove.Clear();
            }

        }

        /// <summary>
        /// Each status change resets substatus so the new status counts its frames from 0.
        /// </summary>
        void BeToNormal() {
            status = Status.normal;
            substatus = 0;
        }
        void BeToGameover() {
            status = Status.gameover;
            substatus = 0;
        }
        /// <summary>
        /// Unlike game over, time over also shows the TimeOver overlay during its 60-frame wait.
        /// </summary>
        void BeToTimeover() {
            status = Status.timeover;
            Display = new TimeOver();
            substatus = 0;
        }
        /// <summary>
        /// Nulling the boss makes Check2 return early and the HUD hide the boss bar. It also stops
        /// EnemyUpdate from calling BeToClear again.
        /// </summary>
        void BeToClear() {
            ObjData.Instance._enemy = null;
            status = Status.clear;
            substatus = 0;
        }
        /// <summary>
        /// Parent must be the PageSwitcher hosting this screen. Navigate replaces this control with
        /// the Ending page, and Uninitialize stops the frame loop.
        /// </summary>
        void GoToClear() {
            var root = Parent as PageSwitcher;
            root.Navigate(new Ending(score));
            Uninitialize();
        }
        void Uninitialize() {
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
        }
        /// <summary>
        /// Write-only overlay swap. The previous overlay leaves Stage, the new one is added if not
        /// null, and the field is updated. Assigning null just clears the overlay.
        /// </summary>
        UserControl Display {
            set {
                if (display != null) {
                    this.Stage.Children.Remove(display);
                }
                if (value != null) {
                    this.Stage.Children.Add(value);
                }
                display = value;
            }
        }

        /// <summary>
        /// Raw score addition. The on-screen score catches up gradually in GameLoop.
        /// </summary>
        public void AddScore(ulong point) {
            score.value += point;
        }
        /// <summary>
        /// Effects, Bullets and Items are separate layers, so every remove must target the same
        /// layer its element was added to.
        /// </summary>
        public void AddEffect(UIElement ui) {
            this.Effects.Children.Add(ui);
        }
        public void RemoveEffect(UIElement ui) {
            this.Effects.Children.Remove(ui);
        }

        public void AddBulletUserControl(UIElement ui) {
            this.Bullets.Children.Add(ui);
        }
        public void RemoveBullet(UIElement ui) {
            this.Bullets.Children.Remove(ui);
        }

        public void AddItem(UIElement ui) {
            this.Items.Children.Add(ui);
        }
        public void RemovePointItem(UIElement ui) {
            this.Items.Children.Remove(ui);
        }

        /// <summary>
        /// プレイヤー 対 敵弾・敵機の当たり判定処理
        /// </summary>
        void Check1() {
            // No null check here. GameLoop only reaches Check1 after confirming the player exists
            // at the start of the frame.
            Model.Player player = ObjData.Instance._player;
            //敵弾
            foreach (EnemyBullet eb in ObjData.Instance._enemybulletArray) {
                // The hit test is nested inside the graze test, so a hit only counts when the
                // graze area also overlaps the bullet.
                if (CollisionHelper.IsHit(player.graze, eb.collision)) {
                    // IsGrazed limits the graze reward to once per bullet. A bullet touching the
                    // graze area for many frames still pays only once.
                    if (!eb.IsGrazed) {
                        grazenum++;
                        eb.IsGrazed = true;
                        ElapseDecreaseGrazeBonus = 6;
                        // Holding Shift halves the growth. Three unshifted grazes from 0 add 60,
                        // 120 and 180 to the score, 360 in all.
                        if (player.IsWithShift) {
                            GrazeBonus += 30;
                        } else {
                            GrazeBonus += 60;
                        }
                        if (GrazeBonus > GrazeBonusMax) {//GrazeBonusMaxは変動する
                            GrazeBonus = GrazeBonusMax;
                        }
                        // The score gets the bonus after it has grown and been capped.
                        score.value += GrazeBonus;
                        Instance.PlaySound(GameScreen.SE.Grazing);
                        Effect effect = new Effect(Effect.Type.HitPlayerShot);
                        ObjData.Instance._effectArray.Add(effect);
                        effect.position = eb.position;
                        UserControl uc = new ThreeMinutesShooting.Sprite.Effect.Grazing(effect);
                        this.AddEffect(uc);
                    }

                    if (CollisionHelper.IsHit(player.hit, eb.collision)) {
                        // The bullet is only queued here. RemoveObjects takes it off screen after
                        // all checks.
                        ObjData.Instance._enemybulletArray2remove.Add(eb);
                        life--;
                        if (life <= 0) {
                            // Nulling the player makes Check2 and Check3 skip. GameLoop sees life
                            // <= 0 and switches to game over in the same frame.
                            ObjData.Instance._player = null;
                            life = 0;
                            Instance.PlaySound(GameScreen.SE.Papyun);
                            return;
                        }
                    }
                }
            }
            //敵機
            foreach (EnemyObject enemyobject in ObjData.Instance._enemyobjectArray) {
                // Touching an enemy body costs a life like a bullet does, but the enemy is neither
                // removed nor sounded.
                if (CollisionHelper.IsHit(player.hit, enemyobject.collision)) {
                    life--;
                    if (life <= 0) {
                        ObjData.Instance._player = null;
                        life = 0;
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// プレイヤー弾 対 敵の当たり判定
        /// </summary>
        void Check2() {
            // Needs both the boss, whose Life is the shared damage pool, and the player. Both are
            // null after clear or death.
            if (ObjData.Instance._enemy == null || ObjData.Instance._player == null) {
                return;
            }
            //敵機
            foreach (EnemyObject enemyobject in ObjData.Instance._enemyobjectArray) {
                foreach (PlayerShot playershot in ObjData.Instance._bulletArray) {
                    if (CollisionHelper.IsHit(enemyobject.collision, playershot.collision)) {
                        // All hits go to the boss Life, even on minions. A minion hit scores 100
                        // and a substance hit 200, and each removes the shot.
                        if (ObjData.Instance._enemy.Life > 0) {//ラスボスがすでに死んでたら実行させない
                            ObjData.Instance._bulletArray2remove.Add(playershot);
                            playershot.isHit = true;
                            AddScore(100);
                            ObjData.Instance._enemy.Life -= PlayerShotDamage;
                            if (ObjData.Instance._enemy.Life <= 0) {
                                if (!ObjData.Instance._enemy.isEnd) {
                                    // The break leaves only the inner shot loop. Later objects
                                    // still loop, but the Life > 0 test above blocks further
                                    // damage.
                                    break;
                                }
                                return;
                            }
                        }
                    }
                }
            }
            //エネルギー体
            foreach (EnemyObject substance in ObjData.Instance._substanceArray) {
                foreach (PlayerShot playershot in ObjData.Instance._bulletArray) {
                    if (CollisionHelper.IsHit(substance.collision, playershot.collision)) {
                        if (ObjData.Instance._enemy.Life > 0) {//ラスボスがすでに死んでたら実行させない
                            ObjData.Instance._bulletArray2remove.Add(playershot);
                            playershot.isHit = true;
                            AddScore(200);
                            ObjData.Instance._enemy.Life -= PlayerShotDamage;
                            if (ObjData.Instance._enemy.Life <= 0) {
                                if (!ObjData.Instance._enemy.isEnd) {
                                    break;
                                }
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 各種アイテムとの接触判定
        /// </summary>
        void Check3() {
            // Item pickup uses the small hit area, not the graze area.
            Model.Player player = ObjData.Instance._player;
            if (player == null) {
                return;
            }
            foreach (Item item in ObjData.Instance._itemArray) {
                if (CollisionHelper.IsHit(player.hit, item.collision)) {
                    ObjData.Instance._itemArray2remove.Add(item);

                    // Only PointItem adds score, a fixed amount from its static score field. Other
                    // item kinds are removed with no effect here.
                    if (item is PointItem) {
                        score.value += PointItem.score;
                    }
                }
            }

        }

        void GameLoop() {
            if (status == Status.normal) {
                // A one-pass loop, so each break skips the rest of the frame's play steps and goes
                // straight to the boss bar update.
                for (int a = 0; a < 1; a++) {
                    if (ObjData.Instance._player == null) {
                        break;
                    }
                    frame++;
                    // Counts down by the six-frame pattern in timeCount. The first frame uses
                    // index 1.
                    time -= timeCount[frame % 6];
                    BulletUpdate();//弾(プレイヤー)の動き処理
                    PlayerUpdate();//プレイヤーのupdate
                    EnemyBulletUpdate();//弾(敵)の動き処理
                    EnemyUpdate();//敵のupdate
                    EffectUpdate();//エフェクトのupdate
                    ItemUpdate();//アイテムのupdate
                    // Collisions are checked after all movement so they use this frame's
                    // positions, and before RemoveObjects so queued objects are still listed.
                    Check1();//プレイヤー対敵弾判定
                    Check2();//プレーヤーにより敵に与える判定
                    Check3();//各種アイテムを回収する判定
                    RemoveObjects();//削除リストに入っていた物を削除する

                    //タイムオーバー判定
                    if (time == 0) {
                        BeToTimeover();
                    }
                    //プレイヤーが既に0の時、ゲームオーバー処理開始
                    else if (life <= 0) {
                        BeToGameover();
                    }
                    //グレイズボーナスを徐々に下げていく処理
                    if (ElapseDecreaseGrazeBonus == 0) {
                        if (GrazeBonus > 0) {
                            GrazeBonus -= 10;
                        }
                    } else {
                        ElapseDecreaseGrazeBonus--;
                    }
                    //敵が死んでいることが確定した時ゲームクリア処理開始
                    if (ObjData.Instance._enemy != null && ObjData.Instance._enemy.isEnd == true) {
                        BeToClear();
                        break;
                    }
                }
                //スペルカード体力バー
                if (ObjData.Instance._enemy != null) {
                    // The cast avoids integer division, so the bar is 250 wide at full life. At
                    // 300 of 600 it is 125.
                    EnemyLife.Width = (double)ObjData.Instance._enemy.Life / ObjData.Instance._enemy.LifeMax * 250;
                }
                else {
                    EnemyLife.Width = 0;
                }

           }
            //以下２つ、エンディング
            else if (status == Status.clear) {
                // Post-increment: objects keep moving and items can still be collected for 120
                // frames, with no damage checks. Navigation comes when substatus first exceeds
                // 150, on the 151st clear frame.
                if (substatus++ < 120) {
                    BulletUpdate();//弾(プレイヤー)の動き処理
                    PlayerUpdate();//プレイヤーのupdate
                    EnemyBulletUpdate();//弾(敵)の動き処理
                    EnemyUpdate();//敵のupdate
                    EffectUpdate();//エフェクトのupdate
                    ItemUpdate();//アイテムのupdate
                    Check3();//各種アイテムを回収する判定
                    RemoveObjects();//削除リストに入っていた物を削除する
                }
                if (substatus > 150) {
                    GoToClear();
                }
            }
            //以下２つ、ゲームオーバー
            else if (status == Status.gameover || status == Status.timeover) {
                // On the 60th frame of game over or time over, the GameOver page opens in a mode
                // matching the cause. The return skips the HUD refresh because this control is
                // being replaced.
                if (++substatus == 60) {
                    display = null;
                    CompositionTarget.Rendering -= CompositionTarget_Rendering;
                    var root = Parent as PageSwitcher;
                    var p = new GameOver(score);
                    if (status == Status.gameover) {
                        p.mode = GameOver.Mode.Normal;
                    }
                    else {
                        p.mode = GameOver.Mode.TimeOver;
                    }
                    root.Navigate(p);
                    Uninitialize();
                    return;
                }
            }
            //以下スタート画面
            else if (status == Status.start) {
                // After 60 frames of the start overlay, play begins and the overlay is removed.
                ++substatus;
                if (substatus == 60) {
                    BeToNormal();
                    Display = null;
                }
            }

            //スコア表示
            if (score_disp < score.value) {
                if (score.value - score_disp > 74080) {
                    score_disp += 74080;
                } else if (score.value - score_disp > 13070) {
                    score_disp += 13070;
                } else if (score.value - score_disp > 3140) {
                    score_disp += 3140;
                } else if (score.value - score_disp > 1030) {
                    score_disp += 1030;
                } else if (score.value - score_disp > 120) {
                    score_disp += 120;
                } else if (score.value - score_disp >= 10) {
                    score_disp += 10;
                }
            }
            if (ObjData.Instance._enemy != null) {
                // Integer division shows the boss Time in whole units of 60.
                this.SpellCardTime.Text = string.Format("{0}", ObjData.Instance._enemy.Time / 60);
            } else {
                this.SpellCardTime.Text = "";
            }
            GrazeCountText.Text = string.Format("{0}", grazenum.ToString("N0", CultureInfo.InvariantCulture));
            GrazeBonusText.Text = Score.ToStringFormat(score_disp);
            // With time 12345: 12345 / 6000 = 2 minutes, 12345 / 100 % 60 = 3 seconds, 12345 % 100
            // = 45, giving 2:03.45.
            TimeText.Text = string.Format("{0}:{1:00}.{2:00}", this.time / 6000, this.time / 100 % 60, this.time % 100);
            ScoreText.Text = Score.ToStringFormat(score_disp);
            GrazeBonusText.Text = Score.ToStringFormat(GrazeBonus);
            // Shows whichever is larger, the displayed score or the stored high score, so a new
            // record appears live.
            if (HighScore._highestScore < score_disp) {
                HiScoreText.Text = Score.ToStringFormat(score_disp);
            } else {
                HiScoreText.Text = Score.ToStringFormat(HighScore._highestScore);
            }


        }

        private void BGM068_wma_MediaEnded(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// フォーカスが失われたときの処理
        /// </summary>
        private void Game_LostFocus(object sender, RoutedEventArgs e) {
            // Stops the frame loop until focus returns. Timers and the score stop too.
            isMove = false;
        }
        /// <summary>
        /// フォーカスが得られたときの処理
        /// </summary>
        private void Game_GotFocus(object sender, RoutedEventArgs e) {
            // Resumes the frame loop from the same state.
            isMove = true;
        }

        /// <summary>
        /// メンバ関数の初期化
        /// </summary>
        private void InitMembers() {
            isMove = false;
        }

        /// <summary>
        /// Loads embedded MP3 resources once into streams. PlaySound reuses these same stream
        /// objects for every instance of a sound.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            //System.Reflection.Assemblyを取得
            System.Reflection.Assembly asm = this.GetType().Assembly;

            //mp3ファイルのストリームを取得する
            SoundFall = asm.GetManifestResourceStream("ThreeMinutesShooting.SE.fall.mp3");
            SoundGrazing = asm.GetManifestResourceStream("ThreeMinutesShooting.SE.grazing.mp3");
            SoundShootBullet = asm.GetManifestResourceStream("ThreeMinutesShooting.SE.hyupa2.mp3");
            SoundPapyun = asm.GetManifestResourceStream("ThreeMinutesShooting.SE.papyun.mp3");
            SoundEnemyShoot01 = asm.GetManifestResourceStream("ThreeMinutesShooting.SE.enemyshoot01.mp3");
            SoundEnemyShoot02 = asm.GetManifestResourceStream("ThreeMinutesShooting.SE.pi06.mp3");
            SoundMeow = asm.GetManifestResourceStream("ThreeMinutesShooting.SE.catmeow.mp3");
            Thread.Sleep(1);
        }

        /// <summary>
        /// Each call creates a short-lived player element. The per-kind counter is checked and
        /// incremented before the stream is chosen.
        /// </summary>
        public void PlaySound(SE se) {
            System.IO.Stream stream = null;
            if (Soundnum[(int)se] >= 4) {
                return;
            }
            Soundnum[(int)se]++;
            switch (se) {
                case SE.Bullet:
                    stream = SoundShootBullet;
                    break;
                case SE.EnemyShoot01:
                    stream = SoundEnemyShoot01;
                    break;
                case SE.EnemyShoot02:
                    stream = SoundEnemyShoot02;
                    break;
                case SE.Grazing:
                    stream = SoundGrazing;
                    break;
                case SE.Papyun:
                    stream = SoundPapyun;
                    break;
                case SE.Meow:
                    stream = SoundMeow;
                    break;
                case SE.Bomb: return;
                default:
                    return;
            }
            try {
                MediaElement me = new MediaElement();
                // The Tag stores the sound kind so the end handler knows which counter to
                // decrement.
                me.Tag = se;
                me.Volume = 0.3;
                me.SetSource(stream);
                me.MediaEnded += new RoutedEventHandler(me_MediaEnded);
                // The element is added to the visual tree before Play is called.
                LayoutRoot.Children.Add(me);
                me.MediaFailed += new EventHandler<System.Windows.ExceptionRoutedEventArgs>(me_MediaFailed);
                me.Play();
            } catch {
                // If setup or playback throws, the count is restored so the failed attempt does
                // not take one of the four places.
                Soundnum[(int)se]--;
            }
        }

        /// <summary>
        /// A failed playback is cleaned up like a finished one, so its element is removed and its
        /// count released.
        /// </summary>
        void me_MediaFailed(object sender, System.Windows.ExceptionRoutedEventArgs e) {
            me_MediaEnded(sender, e);
        }
        /// <summary>
        /// Removes the finished element from LayoutRoot and decrements the counter for the kind
        /// stored in its Tag.
        /// </summary>
        void me_MediaEnded(object sender, RoutedEventArgs e) {
            MediaElement me = sender as MediaElement;
            LayoutRoot.Children.Remove(me);
            Soundnum[(int)me.Tag]--;
        }
    }
}
