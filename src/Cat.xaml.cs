/*
 * Draws a model object as a cat sprite that follows that object. The constructor subscribes to the
 * model's Moved event and stores itself in the model's uielement. It also builds a transform group
 * that rotates the control about its center and then translates it. Each time the model moves,
 * SetLooks points the sprite along the velocity vector and centers it on the model's position. The
 * Color property shows exactly one of six images.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GameHelper;

namespace ThreeMinutesShooting.Sprite.EnemyBullet {
    public partial class Cat : UserControl {

        /// <summary>
        /// The numeric values are indexes into the images array, so their order must match image0
        /// to image5 in the constructor.
        /// </summary>
        public enum CatColor {
            Purple=0,
            Blue=1,
            Red=2,
            Gray=3,
            White=4,
            Black=5
        }

        private Image[] images;
        private Model.Object _model;
        private double drawPosY;
        private double drawPosX;
        private CatColor color;
        /// <summary>
        /// This sentinel lies outside Atan2's range of -π to π, so the first SetLooks call always
        /// sets the rotation.
        /// </summary>
        private double lastAtan2 = -10000.0;
        RotateTransform rt = new RotateTransform();
        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();
      
        public Cat(Model.Object model) {
            InitializeComponent();
            images = new Image[] { image0, image1, image2, image3, image4, image5 };
            _model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;
            // The negative half-size offsets put the model position at the control's center, and
            // the rotation center is placed at that same center point.
            drawPosY = -0.5 * Height;
            drawPosX = -0.5 * Width;
            SetValue(Canvas.LeftProperty, 0.0);
            SetValue(Canvas.TopProperty, 0.0);
            tg.Children.Add(rt);
            rt.CenterX = -drawPosX;
            rt.CenterY = -drawPosY;
            tg.Children.Add(tt);
            RenderTransform = tg;
            SetLooks();
        }

        void _model_moved(object sender, EventArgs args) {
            SetLooks();
        }
        void SetLooks() {
            double angle = System.Math.Atan2(_model.vector.y, _model.vector.x);
            // The angle is converted to degrees only when the direction has changed since the last
            // call.
            if (lastAtan2 != angle) {
                rt.Angle = angle * (180 / System.Math.PI);                
                lastAtan2 = angle;
            }
            tt.X = _model.position.X + drawPosX;
            tt.Y = _model.position.Y + drawPosY;
            
        }

        public CatColor Color {
            get {
                return color;
            }

            set {
                // Because color starts as Purple (0), the first set hides image0 before it shows
                // the chosen image.
                images[(int)color].Visibility = Visibility.Collapsed;
                images[(int)value].Visibility = Visibility.Visible;
                color = value;
            }
        }

         
    }
}
