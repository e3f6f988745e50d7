// Stand-in for the Silverlight runtime, System.Windows.Controls: the controls the game's code and XAML
// use, holding their values and raising their events. No renderer and no sound device.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;

        // Focus goes only to an enabled control in the shown tree, as in the plug-in.
        public bool Focus()
        {
            if (!IsEnabled || !IsLive) return false;
            Plugin.FocusedElement = this;
            return true;
        }
    }

    public class UserControl : Control
    {
        private UIElement content;

        public UIElement Content
        {
            get => content;
            set
            {
                Detach(content);
                content = value;
                Attach(value);
            }
        }

        internal override IEnumerable<UIElement> ChildElements => content == null ? base.ChildElements : new[] { content };
    }

    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get => content;
            set
            {
                Detach(content as UIElement);
                content = value;
                Attach(value as UIElement);
            }
        }

        internal override IEnumerable<UIElement> ChildElements => content is UIElement element ? new[] { element } : base.ChildElements;
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new PresentationFrameworkCollection<UIElement>(Attach, Detach);
        }

        public PresentationFrameworkCollection<UIElement> Children { get; }

        internal override IEnumerable<UIElement> ChildElements => Children;
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty();
        public static readonly DependencyProperty TopProperty = new DependencyProperty();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class ScrollViewer : ContentControl
    {
    }

    public class Label : ContentControl
    {
    }

    public class Slider : Control
    {
    }

    public class Button : ButtonBase
    {
    }

    public class CheckBox : ToggleButton
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class DataGrid : Control
    {
        public bool IsReadOnly { get; set; }
        public IEnumerable ItemsSource { get; set; }
    }

    public class MediaElement : FrameworkElement
    {
        public double Volume { get; set; }

        public event RoutedEventHandler MediaEnded;
        public event EventHandler<ExceptionRoutedEventArgs> MediaFailed;

        public void SetSource(Stream stream)
        {
            // Only a null stream is rejected and the stream is never read, whereas Silverlight's
            // MediaElement opens it as the media to play.
            if (stream == null) throw new ArgumentNullException(nameof(stream));
        }

        // No sound device: the media ends on the next frame.
        public void Play()
        {
            EventHandler ended = null;
            ended = (sender, e) =>
            {
                CompositionTarget.Rendering -= ended;
                MediaEnded?.Invoke(this, new RoutedEventArgs());
            };
            CompositionTarget.Rendering += ended;
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class ToggleButton : ButtonBase
    {
        private bool? isChecked = false;

        public event RoutedEventHandler Checked;

        public bool? IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                // Only Checked is raised, and setting false or null raises nothing, whereas
                // Silverlight's ToggleButton raises Unchecked or Indeterminate.
                if (value == true) Checked?.Invoke(this, new RoutedEventArgs());
            }
        }
    }
}
