/*
 * Sprite for a point item that shows one of seven overlapping images, picked through Color. It
 * follows the model's position and heading through a rotate-then-translate render transform. The
 * model's Moved event triggers SetLooks, which turns the sprite along the item's velocity only
 * when the direction changed and then moves it so its centre sits on the model position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ThreeMinutesShooting.Sprite
{
    public partial class PointItem : UserControl
    {
        /// <summary>
        /// -1000 is outside Atan2's range, so the first SetLooks always applies a rotation.
        /// </summary>
        double lastAtan2 = -1000;
        ThreeMinutesShooting.Model.PointItem _model ;
        Image[] images;

        public enum ItemColor
        {
            Yellow = 0,
            YellowGreen = 1,
            Green = 2,
            Cyan = 3,
            Purple = 4,
            Magenta = 5,
            Red = 6,
        }
        /// <summary>
        /// Defaults to Yellow (0), so the first Color set hides image0 before showing the chosen
        /// image.
        /// </summary>
        ItemColor color;
        public ItemColor Color
        {
            get
            {
                return color;
            }
            set
            {
                // Enum values index the images array directly. Setting Cyan, for example, hides
                // the current image and shows image3.
                images[(int)color].Visibility = Visibility.Collapsed;
                images[(int)value].Visibility = Visibility.Visible;
                color = value;
            }
        }
        double drawPosY;
        double drawPosX;

        RotateTransform rt = new RotateTransform();
        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();

        public PointItem(ThreeMinutesShooting.Model.PointItem model)
        {
            InitializeComponent();
            // The order must match the ItemColor values 0-6, because the Color setter indexes this
            // array.
            images = new Image[] { image0, image1, image2, image3, image4, image5, image6 };
            _model = model;
            _model.Moved += new EventHandler(_model_moved);

            _model.uielement = this;

            drawPosY = -0.5 * this.Height;
            drawPosX = -0.5 * this.Width;
            this.SetValue(Canvas.LeftProperty, (double)0);
            this.SetValue(Canvas.TopProperty, (double)0);
            tg.Children.Add(rt);
            tg.Children.Add(tt);
            this.RenderTransform = tg;
            
            SetLooks();
        }

        void _model_moved(object sender, EventArgs args)
        {
            SetLooks();
        }

        void SetLooks()
        {
            double newAtan2 = Math.Atan2(_model.vector.y, _model.vector.x);

            if (lastAtan2 != newAtan2)
            {

                // Adding 90 degrees aligns the image's upward side with travel. A velocity of
                // (1,0) gives 90 and (0,1) gives 180.
                double angle = newAtan2 * (180 / Math.PI)+90;
                rt.Angle = angle;
                rt.CenterX = -drawPosX;
                rt.CenterY = -drawPosY;

                lastAtan2 = newAtan2;
                
            }

            // Subtracting half the size puts the control's centre on the model position.
            tt.X = _model.position.X + drawPosX;
            tt.Y = _model.position.Y + drawPosY;

        }

    }
}
