/*
 * Draws a point-item appearance effect that fades in and out as its Effect model moves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ThreeMinutesShooting.Model;

namespace ThreeMinutesShooting.Sprite.Effect
{
    public partial class PointItemAppearance : UserControl
    {
        private const double drawPosY = -15;
        private const double drawPosX = -15;

        private ThreeMinutesShooting.Model.Effect _model;

        public PointItemAppearance(ThreeMinutesShooting.Model.Effect model)
        {
            InitializeComponent();
            _model = model;
            _model.Moved += new EventHandler(_model_moved);
            _model.uielement = this;

            // The control is placed once with a -15 offset on each axis; later Moved events change
            // only its opacity, not its position.
            SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
            SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        void _model_moved(object sender, EventArgs args)
        {
            double opacity = 0;

            // Opacity ramps from 0 to 1 over substatus 0 to 14, falls back over 15 to 29, and is 0
            // from 30 on; substatus 20 gives 1 - 5/15, about 0.67.
            if (_model.substatus < 15)
            {
                opacity = (double)_model.substatus / 15;
            }
            else
                if (_model.substatus < 30)
                {
                    opacity = 1 - (double)(_model.substatus - 15) / 15;
                }

            Opacity = opacity;
        }
    }
}
