/*
 * A laser-segment sprite that follows an enemy bullet model. It redraws on each Moved event,
 * rotating to the bullet's direction of travel and translating to its position. Its colour is
 * chosen by showing exactly one of seven stacked images.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ThreeMinutesShooting.Model.EnemyBullets;
using GameHelper;

namespace ThreeMinutesShooting.Sprite.EnemyBullet
{
    public partial class LaserGari2Mid : UserControl, ILaser
    {
        /// <summary>
        /// A starting value outside atan2's range of -π to π, so the first SetLooks always sets the
        /// angle.
        /// </summary>
        private double lastAtan2 = -10000;

        private Image[] images;
        private Model.EnemyBullets.EnemyBulletNormal _model;
        private double drawPosY;
        private double drawPosX;
        private LaserColor color;

        private RotateTransform rt = new RotateTransform();
        private TransformGroup tg = new TransformGroup();
        private TranslateTransform tt = new TranslateTransform();
        
        public LaserGari2Mid(Model.EnemyBullets.EnemyBulletNormal model)
        {
            InitializeComponent();
            // Array order must match the LaserColor values, because the Color setter indexes by
            // the enum's integer value.
            this.images = new Image[] { this.image0, this.image1, this.image2, this.image3, this.image4, this.image5, this.image6 };

            _model = model;
            _model.Moved += _model_moved;
            _model.uielement = this;

            // Negative half-size offsets, so the control's centre lands on the model's position.
            drawPosY = -0.5 * this.Height;
            drawPosX = -0.5 * this.Width;

            // Canvas offsets are kept at 0, so placement comes only from the translate transform.
            this.SetValue(Canvas.LeftProperty, (double)0);
            this.SetValue(Canvas.TopProperty, (double)0);

            // Rotates about the control's centre, then translates. The order in the group matters,
            // because rotating after translating would swing the sprite around the canvas origin.
            rt.CenterX = -drawPosX;
            rt.CenterY = -drawPosY;
            tg.Children.Add(rt);
            tg.Children.Add(tt);
            this.RenderTransform = tg;

            SetLooks();
        }

        private void _model_moved(object sender, EventArgs args)
        {
            SetLooks();
        }

        private void SetLooks()
        {
            double atan2 = Math.Atan2(_model.vector.y, _model.vector.x);
            // The rotation is only updated when the direction changes. The position is updated
            // every time.
            if (lastAtan2 != atan2)
            {
                // Radians to degrees, plus 180°. For example, a vector of (0, 1) gives π/2, which
                // is 90 + 180 = 270°.
                rt.Angle = atan2 * 180 / Math.PI + 180;
                lastAtan2 = atan2;
            }
            
            tt.X = _model.position.X + drawPosX;
            tt.Y = _model.position.Y + drawPosY;
        }

        public LaserColor Color
        {
            get { return color; }
            set { 
                // Hides the image for the current colour before showing the new one, so only one
                // is visible. The field starts at enum value 0.
                this.images[(int)color].Visibility = System.Windows.Visibility.Collapsed;
                this.images[(int)value].Visibility = System.Windows.Visibility.Visible;
                color = value;
            }
        }
    }
}
