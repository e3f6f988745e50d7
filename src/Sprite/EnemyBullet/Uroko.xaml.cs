/*
 * Draws an enemy bullet as a sprite turned to face its velocity. On each Moved event of the model,
 * the sprite is re-placed through rotate and translate transforms.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

using ThreeMinutesShooting.Model;

namespace ThreeMinutesShooting.Sprite.EnemyBullet
{
    public partial class Uroko : UserControl
    {
        RotateTransform rt = new RotateTransform();
        TranslateTransform tt = new TranslateTransform();
        TransformGroup tg = new TransformGroup();

        private double drawPosY = -2;
        private double drawPosX = -2;

        /// <summary>
        /// This starting value is outside Atan2's range of -PI to PI, so the first SetProperty
        /// always sets the rotation.
        /// </summary>
        private double lastAtan2 = -10000;

        private ThreeMinutesShooting.Model.EnemyBullet _model;

        public Uroko(ThreeMinutesShooting.Model.EnemyBullet model)
        {
            InitializeComponent();
            _model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;

            SetValue(Canvas.LeftProperty, 0.0);
            SetValue(Canvas.TopProperty, 0.0);

            // Rotation comes before translation in the group, so the sprite turns about its own
            // point (2, 2) before it moves to the bullet's position.
            tg.Children.Add(rt);
            tg.Children.Add(tt);
            RenderTransform = tg;

            SetProperty();
        }

        void _model_moved(object sender, EventArgs args)
        {
            SetProperty();
        }

        private void SetProperty()
        {
            double atan2 = Math.Atan2(_model.vector.y, _model.vector.x);
            if (lastAtan2 != atan2) 
            {
                // The angle is converted to degrees and 90 is added; a straight-down vector (0, 1)
                // gives PI/2, so the angle is 90 + 90 = 180.
                double angle = atan2 * 180/Math.PI + 90;
                rt.Angle = angle;
                rt.CenterX = 2;
                rt.CenterY = 2;
                lastAtan2 = atan2;
            }
            tt.X = _model.position.X + drawPosX;
            tt.Y = _model.position.Y + drawPosY;

        }
    }
}
