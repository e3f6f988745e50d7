/*
 * Sprite for a graze effect. It centres itself on the effect's position once, when built. After
 * that, each Moved event only sets its opacity from the effect's substatus, fading in over 15
 * frames and out over the next 15.
 */
using System;
using System.Windows.Controls;

namespace ThreeMinutesShooting.Sprite.Effect
{
    public partial class Grazing : UserControl
    {
        ThreeMinutesShooting.Model.Effect _model;

        double drawPosY;
        double drawPosX;

        public Grazing(ThreeMinutesShooting.Model.Effect model)
        {
            InitializeComponent();
            _model = model;
            _model.Moved += new EventHandler(_model_moved);

            _model.uielement = this;

            drawPosY = -0.5 * this.Height;
            drawPosX = -0.5 * this.Width;

            this.SetValue(Canvas.LeftProperty, _model.position.X + drawPosX);
            this.SetValue(Canvas.TopProperty, _model.position.Y + drawPosY);
            // Hidden until the first Moved event sets an opacity.
            this.Opacity = 0;
        }

        void _model_moved(object sender, EventArgs args)
        {
            double opacity = 0;
            // Substatus 6 gives 0.4 and 20 gives 1 - 5/15, about 0.67; 30 and above leave opacity
            // at 0.
            if (_model.substatus < 15)
            {
                opacity = _model.substatus / 15.0;
            }
            else if (_model.substatus < 30)
            {
                opacity = 1 - ((_model.substatus - 15) / 15.0);
            }
            this.Opacity = opacity;
        }
    }
}
