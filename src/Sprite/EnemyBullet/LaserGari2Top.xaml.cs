/*
 * Draws an EnemyBulletNormal as the top segment of a segmented laser. It updates on each Moved
 * event of the model and points itself from the model's velocity. The same rotate-then-translate
 * group keeps the image centered on the model. A 180° offset turns the image to face opposite its
 * direction of travel. Color shows one of seven images, using the LaserColor type that the spell
 * card passes in.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GameHelper;
using ThreeMinutesShooting.Model;

namespace ThreeMinutesShooting.Sprite.EnemyBullet {
    public partial class LaserGari2Top : UserControl , ILaser {
        private Image[] images;
        private Model.EnemyBullets.EnemyBulletNormal _model;
        private double drawPosY;
        private double drawPosX;
        private LaserColor color;
        /// <summary>
        /// Lies outside Atan2's range, so the first call always sets the rotation.
        /// </summary>
        private double lastAtan2 = -10000.0;
        RotateTransform rt = new RotateTransform();
        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();

        public LaserGari2Top(Model.EnemyBullets.EnemyBulletNormal model) {
            InitializeComponent();
            // LaserColor values index this array, so a value above 6 would throw.
            images = new Image[] { image0, image1, image2, image3, image4, image5 ,image6};
            _model=model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;
            drawPosY = -0.5 * Height;
            drawPosX = -0.5 * Width;
            SetValue(Canvas.LeftProperty, 0.0);
            SetValue(Canvas.TopProperty, 0.0);
            rt.CenterX = -drawPosX;
            rt.CenterY = -drawPosY;
            tg.Children.Add(rt);
            tg.Children.Add(tt);
            RenderTransform = tg;
            SetLooks();
        }

        void _model_moved(object sender, EventArgs args) {
            SetLooks();
        }
        void SetLooks() {
            double angle = System.Math.Atan2(_model.vector.y, _model.vector.x);
            if (lastAtan2 != angle) {
                // A bullet moving straight right has a vector of (1,0), so Atan2 gives 0 and the
                // angle becomes 180°.
                rt.Angle = angle * (180 / System.Math.PI) + 180;                
                lastAtan2 = angle;
            }
            tt.X = _model.position.X + drawPosX;
            tt.Y = _model.position.Y + drawPosY;
            
        }

        public LaserColor Color {
            get {
                return color;
            }

            set {
                images[(int)color].Visibility = Visibility.Collapsed;
                images[(int)value].Visibility = Visibility.Visible;
                color = value;
            }
        }
    }
}
