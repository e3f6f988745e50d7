using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using GameHelper.Data;
using SilverlightHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ThreeMinutesShooting.Tests
{
    // The game started through the plug-in stand-in on a fresh isolated store, as the start does.
    internal class Session
    {
        public readonly StringWriter Output = new StringWriter();
        public readonly StringWriter Errors = new StringWriter();
        public readonly PluginHost Host;

        public Session(string source = PluginHost.DefaultSource, string page = PluginHost.DefaultPage, Func<Application> create = null)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists(HighScore._fileName)) store.DeleteFile(HighScore._fileName);
            }
            Host = new PluginHost(Output, Errors, source, page);
            Host.Start(create ?? (() => new App()));
        }

        // Runs the commands and answers what `show` prints.
        public string Run(params string[] commands)
        {
            foreach (var command in commands) Host.Execute(command);
            return Host.Show();
        }
    }
}
