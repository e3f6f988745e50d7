// Stand-in for the Silverlight runtime, System.Windows.Media, .Imaging, .Animation and .Shapes: colours,
// brushes, transforms and images keep their values; there is no renderer, so nothing is drawn.
using System.Collections.Generic;

namespace System.Windows.Media
{
    public struct Color
    {
        /// <summary>
        /// In this stub A, R, G and B can be set only through FromArgb, unlike Silverlight, where
        /// each is a settable property.
        /// </summary>
        public byte A { get; private set; }
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
    }

    public class Brush : DependencyObject
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) { Color = color; }

        /// <summary>
        /// In this stub the colour is fixed when the brush is made, unlike Silverlight's
        /// SolidColorBrush, whose Color can be changed later.
        /// </summary>
        public Color Color { get; }
    }

    public class ImageSource : DependencyObject
    {
    }

    public class CacheMode : DependencyObject
    {
    }

    public class BitmapCache : CacheMode
    {
    }

    public class Transform : DependencyObject
    {
    }

    public class TransformGroup : Transform
    {
        public PresentationFrameworkCollection<Transform> Children { get; } = new PresentationFrameworkCollection<Transform>();
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        public double CenterX { get; set; }
    }

    // Raised by the host once a frame, before the Dispatcher's queue.
    public static class CompositionTarget
    {
        internal static readonly List<EventHandler> handlers = new List<EventHandler>();

        public static event EventHandler Rendering
        {
            add => handlers.Add(value);
            remove => handlers.Remove(value);
        }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }

        public Uri UriSource { get; }
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard : DependencyObject
    {
        // No renderer: there is nothing to animate.
        public void Begin()
        {
        }
    }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
    }

    public class Rectangle : Shape
    {
    }

    public class Ellipse : Shape
    {
    }
}
