// Stand-in for the Silverlight runtime, System.Windows.Interop: what the plug-in tells the application
// (its settings, the address of the .xap), and the plug-in's own state, which the host sets.
using System.IO;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows.Interop
{
    public class Settings
    {
        public int MaxFrameRate { get; set; } = 60;
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();

        public Uri Source => Plugin.Source;
    }

    internal static class Plugin
    {
        public static Uri Source;
        public static Uri Page;
        public static TextWriter Out = Console.Out;
        public static TextWriter Error = Console.Error;
        public static UIElement FocusedElement;

        // A new plug-in session: nothing of an earlier application stays hooked in.
        public static void Reset()
        {
            CompositionTarget.handlers.Clear();
            Dispatcher.Current.TakeQueued();
            Keyboard.Modifiers = ModifierKeys.None;
            FocusedElement = null;
        }
    }
}
