// Stand-in for the Silverlight browser plug-in: it creates the application, raises Startup, shows the
// RootVisual and then takes one typed command a line (frames, keys, clicks, text, show); nothing runs
// between commands. An exception from application code goes to Application.UnhandledException.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace SilverlightHost
{
    public class PluginHost
    {
        public const string DefaultSource = "http://localhost:8080/ClientBin/ThreeMinutesShooting.xap";
        public const string DefaultPage = "http://localhost:8080/ThreeMinutesShootingTestPage.html";

        private readonly TextWriter output;
        private readonly bool paced;
        private readonly HashSet<Key> held = new HashSet<Key>();
        private Application application;

        public PluginHost(TextWriter output, TextWriter error, string source = DefaultSource, string page = DefaultPage, bool paced = false)
        {
            this.output = output;
            this.paced = paced;
            Plugin.Reset();
            Plugin.Out = output;
            Plugin.Error = error;
            Plugin.Source = new Uri(source);
            Plugin.Page = new Uri(page);
        }

        // The start: `--source URL` and `--page URL`, then commands from standard input until it ends.
        public static int Run(string[] args, Func<Application> create)
        {
            string source = DefaultSource, page = DefaultPage;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--source") source = args[i + 1];
                else if (args[i] == "--page") page = args[i + 1];
            }
            try
            {
                var host = new PluginHost(Console.Out, Console.Error, source, page, paced: true);
                host.Start(create);
                string line;
                while ((line = Console.In.ReadLine()) != null && host.Execute(line))
                {
                }
                host.Exit();
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Unhandled error in the application: " + ex);
                return 1;
            }
        }

        public void Start(Func<Application> create)
        {
            Guard(() =>
            {
                application = create();
                application.OnStartup();
            });
        }

        public void Exit() => Guard(application.OnExit);

        // One command; false when it is `quit`.
        public bool Execute(string line)
        {
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var command = words.Length > 0 ? words[0] : "";
            var argument = words.Length > 1 ? words[1] : null;
            int count = 0;
            switch (command)
            {
                case "": break;
                case "quit": return false;
                case "show": output.Write(Show()); break;
                case "frames" when int.TryParse(argument, out count): Frames(count); break;
                case "down" when argument != null: Press(argument, true); break;
                case "up" when argument != null: Press(argument, false); break;
                case "click" when argument != null: Click(argument); break;
                case "type" when argument != null: Type(argument, words.Length > 2 ? words[2] : ""); break;
                default: output.WriteLine("commands: frames N | down KEY | up KEY | click NAME | type NAME TEXT | show | quit"); break;
            }
            return true;
        }

        // Each frame: CompositionTarget.Rendering, then the Dispatcher's queue.
        public void Frames(int count)
        {
            var clock = Stopwatch.StartNew();
            for (int frame = 1; frame <= count; frame++)
            {
                foreach (var handler in CompositionTarget.handlers.ToArray())
                    Guard(() => handler(null, EventArgs.Empty));
                foreach (var work in Deployment.Current.Dispatcher.TakeQueued())
                    Guard(work);
                if (paced)
                {
                    var due = frame * 1000 / Math.Max(1, application.Host.Settings.MaxFrameRate) - clock.ElapsedMilliseconds;
                    if (due > 0) Thread.Sleep((int)due);
                }
            }
        }

        // A key goes down or up on the focused element, else on the page the root shows.
        public void Press(string name, bool down)
        {
            if (!Enum.TryParse(name, out Key key))
            {
                output.WriteLine("unknown key " + name + ": " + string.Join(", ", Enum.GetNames(typeof(Key))));
                return;
            }
            if (down) held.Add(key);
            else held.Remove(key);
            Keyboard.Modifiers = (held.Contains(Key.Shift) ? ModifierKeys.Shift : ModifierKeys.None)
                               | (held.Contains(Key.Ctrl) ? ModifierKeys.Control : ModifierKeys.None);
            var target = Plugin.FocusedElement != null && Plugin.FocusedElement.IsLive ? Plugin.FocusedElement : Page();
            Guard(() => target.RaiseKey(down, new KeyEventArgs { Key = key }));
        }

        public void Click(string name)
        {
            var element = Find<FrameworkElement>(name);
            if (element == null) return;
            Guard(() =>
            {
                switch (element)
                {
                    // A toggle only flips IsChecked and raises no Click, whereas clicking a
                    // Silverlight CheckBox raises Click as well as Checked or Unchecked.
                    case ToggleButton toggle: toggle.IsChecked = toggle.IsChecked != true; break;
                    case ButtonBase button: button.OnClick(); break;
                    default: element.RaiseMouseLeftButtonDown(new MouseButtonEventArgs()); break;
                }
            });
        }

        public void Type(string name, string text)
        {
            var box = Find<TextBox>(name);
            // The whole text is replaced at once with no key or change events, whereas typing into
            // a Silverlight TextBox raises TextChanged.
            if (box != null) box.Text = text;
        }

        // The shown tree: each visible element, indented, with its type, name and text.
        public string Show()
        {
            var text = new StringBuilder();
            foreach (var (element, depth) in Shown(application.RootVisual, 0))
            {
                text.Append(' ', depth * 2).Append(element.GetType().Name);
                if (element is FrameworkElement fe && !string.IsNullOrEmpty(fe.Name)) text.Append(' ').Append(fe.Name);
                switch (element)
                {
                    case TextBlock block: text.Append(" \"").Append(block.Text).Append('"'); break;
                    case TextBox box: text.Append(" [").Append(box.Text).Append(']'); break;
                    case ContentControl control when control.Content is string content: text.Append(" \"").Append(content).Append('"'); break;
                }
                if (element is ToggleButton toggle) text.Append(toggle.IsChecked == true ? " (checked)" : " (unchecked)");
                if (element is Control c && !c.IsEnabled) text.Append(" (disabled)");
                text.AppendLine();
                if (element is DataGrid grid && grid.ItemsSource != null)
                {
                    foreach (var row in grid.ItemsSource)
                    {
                        var cells = row.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(row));
                        text.Append(' ', depth * 2 + 2).Append("| ").AppendLine(string.Join(" | ", cells));
                    }
                }
            }
            return text.ToString();
        }

        private UIElement Page()
        {
            var page = application.RootVisual;
            while (page is UserControl control && control.Content is UserControl inner) page = inner;
            return page;
        }

        private T Find<T>(string name) where T : FrameworkElement
        {
            var found = Shown(application.RootVisual, 0).Select(e => e.Element).OfType<T>()
                .FirstOrDefault(e => e.Name == name && IsEnabled(e));
            if (found == null) output.WriteLine("no shown, enabled " + typeof(T).Name + " named " + name);
            return found;
        }

        private static bool IsEnabled(UIElement element)
        {
            for (var e = element; e != null; e = e.parent)
                if (e is Control control && !control.IsEnabled) return false;
            return true;
        }

        private static IEnumerable<(UIElement Element, int Depth)> Shown(UIElement element, int depth)
        {
            if (element == null || element.Visibility != Visibility.Visible) yield break;
            yield return (element, depth);
            foreach (var child in element.ChildElements.ToList())
                foreach (var shown in Shown(child, depth + 1))
                    yield return shown;
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                if (Application.Current == null || !Application.Current.OnUnhandledException(ex)) throw;
            }
        }
    }
}
