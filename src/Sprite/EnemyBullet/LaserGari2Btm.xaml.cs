/*
 * Draws a laser bullet as one of seven stacked images, centered on its EnemyBulletNormal model and
 * rotated to match the model's vector. The constructor subscribes to the model's Moved event and
 * stores itself in the model's uielement. Each move reruns SetLooks, which recomputes the rotation
 * and translation. The Color setter picks which image is visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

using ThreeMinutesShooting.Model;
using ThreeMinutesShooting.Model.EnemyBullets;

namespace ThreeMinutesShooting.Sprite.EnemyBullet
{
    public partial class LaserGari2Btm : UserControl, ILaser
    {
        private System.Windows.Controls.Image[] images;
        private EnemyBulletNormal _model;
        /// <summary>
        /// Starts outside the -π to π range of Math.Atan2, so the first SetLooks call always sets
        /// the rotation.
        /// </summary>
        private double lastAtan2 = -10000;
        private RotateTransform rt = new RotateTransform();
        private TransformGroup tg = new TransformGroup();
        private TranslateTransform tt = new TranslateTransform();
        private double drawPosY;
        private double drawPosX;
        private LaserColor color;

        public LaserGari2Btm(EnemyBulletNormal model)
        {
            InitializeComponent();

            images = new System.Windows.Controls.Image[] { 
                this.image0, this.image1, this.image2, this.image3, 
                this.image4, this.image5, this.image6
            };

            _model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;
            drawPosY = -0.5 * Height;
            drawPosX = -0.5 * Width;

            // Canvas offsets stay at 0, so the on-screen position comes only from the translate
            // transform.
            this.SetValue(Canvas.LeftProperty, (double)0);
            this.SetValue(Canvas.TopProperty, 0D);

            // The rotation is added before the translation, so the sprite turns about its own
            // center, half its width and height, and is then moved into place.
            this.tg.Children.Add(this.rt);
            this.rt.CenterX = -drawPosX;
            this.rt.CenterY = -drawPosY;
            this.tg.Children.Add(this.tt);
            this.RenderTransform = this.tg;

            SetLooks();
        }

        void _model_moved(object sender, EventArgs args)
        {
            SetLooks();
        }

        private void SetLooks()
        {
            double newatan2 = Math.Atan2(_model.vector.y, _model.vector.x);
            if (this.lastAtan2 != newatan2)
            {
                // Converts to degrees and adds 180. For example, a vector (0, 1) gives π/2, so the
                // angle is 90 + 180 = 270°. The angle is rewritten only when the direction
                // changes.
                double angle = newatan2 * 180 / Math.PI + 180;
                this.rt.Angle = angle;
                this.lastAtan2 = newatan2;
            }
            this.tt.X = _model.position.X + drawPosX;
            this.tt.Y = _model.position.Y + drawPosY;
        }

        #region ILaser メンバ

        public LaserColor Color
        {
            get
            {
                return color;
            }
            set
            {
                // The enum value indexes images directly, so LaserColor values must fall within 0
                // to 6, matching image0 to image6. The previous image is hidden before the new one
                // is shown.
                this.images[(int)color].Visibility = System.Windows.Visibility.Collapsed;
                this.images[(int)value].Visibility = System.Windows.Visibility.Visible;
                color = value;
            }
        }

        #endregion
    }
}
