/*
 * Draws one player shot. The sprite registers itself as its model's uielement, and on each Moved
 * event moves a translate transform so that the model's position falls at the sprite's centre,
 * while the element stays at Canvas 0,0.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace ThreeMinutesShooting.Sprite
{
    public partial class PlayerShot : UserControl
    {
        ThreeMinutesShooting.Model.PlayerShot _model;

        double drawPosY;
        double drawPosX;

        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();

        public PlayerShot(ThreeMinutesShooting.Model.PlayerShot model)
        {
            InitializeComponent();
            _model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;

            // These offsets are read after InitializeComponent, so they use the XAML's size. For
            // example, with Width 8 the offset is -4, so a shot at X 100 is drawn from 96. If no
            // size is set, Width and Height are NaN.
            drawPosY = -0.5 * this.Height;
            drawPosX = -0.5 * this.Width;

            this.SetValue(Canvas.LeftProperty, (double)0);
            this.SetValue(Canvas.TopProperty, (double)0);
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
            tt.X = _model.position.X + drawPosX;
            tt.Y = _model.position.Y + drawPosY;
        }
    }
}
