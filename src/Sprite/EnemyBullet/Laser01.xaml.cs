/*
 * Draws a BulletLaser01 as a laser sprite and redraws it on each Moved event of the model. Its
 * rotation comes from the model's Inclination rather than from the velocity. The control rotates
 * about its own center and is then translated so its center sits on the model's position. Color
 * picks one of seven images. lastAtan2 keeps the angle last applied, and the rotation is
 * recomputed only when Inclination changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GameHelper;

using ThreeMinutesShooting.Sprite;
using ThreeMinutesShooting.Model.EnemyBullets;
using ThreeMinutesShooting.Model;

namespace ThreeMinutesShooting.Sprite.EnemyBullet {
    public partial class Laser01 : UserControl {
        /// <summary>
        /// Values are indexes into images, so their order must match Image0 to Image6.
        /// </summary>
        public enum LaserColor {
            red,
            purple,
            blue,
            cyan,
            yellow,
            orange,
            black
        }

        private LaserColor color;
        private Image[] images;
        private BulletLaser01 _model;
        private double drawPosY;
        private double drawPosX;

        public LaserColor Color {
            get { return color; }
            set { 
                images[(int)color].Visibility = Visibility.Collapsed;
                images[(int)value].Visibility = Visibility.Visible;
                color = value;
            }
        }

        /// <summary>
        /// This sentinel ensures the first SetLooks call applies a rotation and sets its center.
        /// </summary>
        private double lastAtan2 = -100000.0;
        RotateTransform rt = new RotateTransform();
        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();



        public Laser01(BulletLaser01 model) {
            InitializeComponent();
            _model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;
            images = new Image[] { Image0, Image1, Image2, Image3, Image4, Image5, Image6 };
            drawPosY = -0.5 * Height;
            drawPosX = -0.5 * Width;
            SetValue(Canvas.LeftProperty, 0.0);
            SetValue(Canvas.TopProperty, 0.0);
            // Adding rotate before translate makes the sprite spin in place before it is moved to
            // the model's position.
            tg.Children.Add(rt);
            tg.Children.Add(tt);
            RenderTransform = tg;
            SetLooks();
            
        }

        void _model_moved(object sender, EventArgs args) {
            SetLooks();
        }

        void SetLooks() {
            // Inclination is treated as radians, because it is converted with 180/π.
            var angle = _model.Inclination;
            if (lastAtan2 != angle) {
                rt.Angle = angle * (180 / Math.PI);
                rt.CenterX = -drawPosX;
                rt.CenterY = -drawPosY;
                lastAtan2 = angle;
            }
            tt.X = _model.position.X + drawPosX;
            tt.Y = _model.position.Y + drawPosY;
        }

    }
}
