// Stand-in for the Silverlight runtime, System.Windows.Input: the keys and the routed key and mouse
// events the game handles. The host says which keys are held down.
namespace System.Windows.Input
{
    public enum Key { Shift, Ctrl, Space, Left, Up, Right, Down }

    [Flags]
    public enum ModifierKeys { None = 0, Control = 2, Shift = 4 }

    public static class Keyboard
    {
        public static ModifierKeys Modifiers { get; internal set; }
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        public Key Key { get; internal set; }
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}
