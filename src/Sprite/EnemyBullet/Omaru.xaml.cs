/*
 * Draws an enemy bullet as one of six coloured images. The sprite is centred on the model position
 * through a translate transform that is updated on each Moved event.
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
    public partial class Omaru : UserControl
    {
        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();

        public enum OmaruColor
        {
            Red = 0,
            Green = 1,
            Cyan = 2,
            Orange = 3,
            Purple = 4,
            Yellow = 5
        }
        OmaruColor color;
        public OmaruColor Color
        {
            get
            {
                return color;
            }
            set
            {
                images[(int)value].Visibility = Visibility.Visible;
                color = value;
            }
        }

        ThreeMinutesShooting.Model.EnemyBullet _model;
        private double drawPosY;
        private double drawPosX;

        Image[] images;

        public Omaru(ThreeMinutesShooting.Model.EnemyBullet model)
        {


            InitializeComponent();
            // Order matters here, because the Color setter indexes this array by OmaruColor's
            // values 0 to 5.
            images = new Image[] 
            {
                image0,image1,image2,image3,image4,image5
            };
            _model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;

            // Offsetting by half the control's size makes the model position the sprite's centre;
            // with Width 16, the sprite is drawn 8 to the left of X.
            drawPosY = -Height * 0.5;
            drawPosX = -Width * 0.5;

            SetValue(Canvas.LeftProperty, 0.0);
            SetValue(Canvas.TopProperty, 0.0);

            tg.Children.Add(tt);
            RenderTransform = tg;

            // Called once here so the sprite appears at the bullet before its first move.
            SetProperty();
        }

        void _model_moved(object sender, EventArgs args)
        {
            SetProperty();
        }

        private void SetProperty()
        {
            tt.X = _model.position.X + drawPosX;
            tt.Y = _model.position.Y + drawPosY;
        }

    }
}
