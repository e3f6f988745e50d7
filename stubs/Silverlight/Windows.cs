// Stand-in for the Silverlight runtime, System.Windows: the element tree, the application and the
// members the game calls on them. No renderer: elements keep their values and raise their events.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public enum Visibility { Visible, Collapsed }

    public class DependencyProperty
    {
        internal DependencyProperty() { }
    }

    public class DependencyObject
    {
        public Dispatcher Dispatcher => Dispatcher.Current;

        // Attached layout values (Canvas.Left, Canvas.Top) are for a renderer; there is none to read them.
        public void SetValue(DependencyProperty dp, object value) { }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class ExceptionRoutedEventArgs : RoutedEventArgs
    {
    }

    public class UIElement : DependencyObject
    {
        internal UIElement parent;
        private bool loaded;

        public Visibility Visibility { get; set; }
        public double Opacity { get; set; } = 1;
        public Transform RenderTransform { get; set; }
        public CacheMode CacheMode { get; set; }

        public event Input.KeyEventHandler KeyDown;
        public event Input.KeyEventHandler KeyUp;
        public event Input.MouseButtonEventHandler MouseLeftButtonDown;
        public event RoutedEventHandler GotFocus;
        public event RoutedEventHandler LostFocus;

        internal virtual IEnumerable<UIElement> ChildElements => Enumerable.Empty<UIElement>();

        internal bool IsLive => this == Application.Current?.RootVisual || (parent != null && parent.IsLive);

        // Sets the parent; an element that joins the tree under the root visual is loaded, once.
        internal void Attach(UIElement child)
        {
            if (child == null) return;
            if (child.parent != null) throw new InvalidOperationException("Element is already the child of another element.");
            child.parent = this;
            if (IsLive) child.RaiseLoaded();
        }

        internal static void Detach(UIElement child)
        {
            if (child != null) child.parent = null;
        }

        internal void RaiseLoaded()
        {
            // Loaded is raised at once while attaching, and at most once per element, whereas
            // Silverlight raises it later, before rendering, and again when a removed element is
            // added back.
            if (!loaded)
            {
                loaded = true;
                (this as FrameworkElement)?.OnLoaded();
            }
            foreach (var child in ChildElements.ToList()) child.RaiseLoaded();
        }

        // Routed input: raised on the source, then on each parent up to the root.
        internal void RaiseKey(bool down, Input.KeyEventArgs e)
        {
            // Every element on the route gets the event, because these arguments carry no Handled
            // flag; in Silverlight, setting Handled keeps the ordinary handlers further up the
            // route from running.
            foreach (var element in Route())
                (down ? element.KeyDown : element.KeyUp)?.Invoke(element, e);
        }

        internal void RaiseMouseLeftButtonDown(Input.MouseButtonEventArgs e)
        {
            foreach (var element in Route())
                element.MouseLeftButtonDown?.Invoke(element, e);
        }

        // The route is fixed when the event is raised, before any handler changes the tree.
        private List<UIElement> Route()
        {
            var route = new List<UIElement>();
            for (var element = this; element != null; element = element.parent) route.Add(element);
            return route;
        }
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> nameScope;

        public string Name { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public object Tag { get; set; }
        public DependencyObject Parent => parent;

        public event RoutedEventHandler Loaded;

        internal void OnLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());

        public object FindName(string name)
        {
            for (UIElement element = this; element != null; element = element.parent)
            {
                if (element is FrameworkElement fe && fe.nameScope != null)
                    return fe.nameScope.TryGetValue(name, out var found) ? found : null;
            }
            return null;
        }
    }

    public class PresentationFrameworkCollection<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();
        private readonly Action<T> added;
        private readonly Action<T> removed;

        internal PresentationFrameworkCollection(Action<T> added = null, Action<T> removed = null)
        {
            this.added = added;
            this.removed = removed;
        }

        public int Count => items.Count;

        public void Add(T item)
        {
            items.Add(item);
            added?.Invoke(item);
        }

        public bool Remove(T item)
        {
            if (!items.Remove(item)) return false;
            removed?.Invoke(item);
            return true;
        }

        public void Clear()
        {
            foreach (var item in items.ToList()) Remove(item);
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        private UIElement rootVisual;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual
        {
            get => rootVisual;
            set
            {
                if (rootVisual != null) throw new InvalidOperationException("RootVisual can be set only once.");
                rootVisual = value;
                value.RaiseLoaded();
            }
        }

        public static void LoadComponent(object component, Uri resourceLocator) => ComponentLoader.Load(component, resourceLocator);

        internal void OnStartup() => Startup?.Invoke(this, new StartupEventArgs());

        internal void OnExit() => Exit?.Invoke(this, EventArgs.Empty);

        // What the plug-in does with an exception from application code: the handler may set Handled.
        internal bool OnUnhandledException(Exception ex)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(ex, false);
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public class Deployment : DependencyObject
    {
        public static Deployment Current { get; } = new Deployment();
    }

    public enum MessageBoxResult { None, OK }

    public static class MessageBox
    {
        // No dialog: the message is a line of the host's output.
        public static MessageBoxResult Show(string messageBoxText)
        {
            Plugin.Out.WriteLine("[MessageBox] " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
