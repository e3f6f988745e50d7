// The start: the plug-in stand-in running the game's App class.
namespace SilverlightHost
{
    public static class Program
    {
        public static int Main(string[] args) => PluginHost.Run(args, () => new ThreeMinutesShooting.App());
    }
}
