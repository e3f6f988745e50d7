using System;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Net;
using System.Windows;
using GameHelper.Data;
using SilverlightHost;
using ThreeMinutesShooting.Model;
using ThreeMinutesShooting.Model.EnemyBullets;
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

        public Session(string source = PluginHost.DefaultSource, string page = PluginHost.DefaultPage, Func<Application> create = null, bool freshStore = true)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // Removing the saved high score makes each session start from the default 10,000.
                // Pass freshStore: false to read a saved score back.
                if (freshStore && store.FileExists(HighScore._fileName)) store.DeleteFile(HighScore._fileName);
            }
            Host = new PluginHost(Output, Errors, source, page);
            // The game's App unless a test gives its own application.
            Host.Start(create ?? (() => new App()));
        }

        /// <summary>
        /// GameScreen and ObjData are single shared instances, which is why the assembly turns off
        /// parallel test runs.
        /// </summary>
        public static GameScreen Game => GameScreen.Instance;

        // Runs the commands and answers what `show` prints.
        public string Run(params string[] commands)
        {
            foreach (var command in commands) Host.Execute(command);
            return Host.Show();
        }

        // From the Title into the game, past its 60-frame start display.
        public void Play() => Run("click StartButton", "frames 60");

        // Frames until `show` or the output holds the text (web answers come back on a later frame).
        public string RunUntil(string expected)
        {
            var clock = Stopwatch.StartNew();
            // Output is added so that message-box text counts as well as what `show` prints.
            var shown = Host.Show() + Output;
            // After 10 s the loop gives up, and the assertion below fails with everything shown so
            // far.
            while (!shown.Contains(expected) && clock.ElapsedMilliseconds < 10000)
            {
                System.Threading.Thread.Sleep(5);
                shown = Run("frames 1") + Output;
            }
            Assert.Contains(expected, shown);
            return shown;
        }

        // An enemy bullet, as the spell cards make them, standing still where it is put.
        public static EnemyBulletNormal Bullet(double x, double y)
        {
            var bullet = new EnemyBulletNormal();
            bullet.position.X = x;
            bullet.position.Y = y;
            // Gives the bullet the round type's collision, as a spell card does.
            bullet.SetCollision(EnemyBulletNormal.Type.maru);
            ObjData.Instance._enemybulletArray.Add(bullet);
            return bullet;
        }

        // The ranking server stand-in on a free port.
        public static RankingServer.RankingServer StartServer(out int port)
        {
            // The search starts at a random port in 20000–39999, and each port already taken moves
            // on to the next one. There is no upper bound.
            for (port = new Random().Next(20000, 40000); ; port++)
            {
                try
                {
                    return new RankingServer.RankingServer(port);
                }
                catch (HttpListenerException)
                {
                }
            }
        }

        public static string Source(int port) => "http://localhost:" + port + "/ClientBin/ThreeMinutesShooting.xap";

        // A score posted as the game posts it.
        public static void Post(int port, string name, int score)
        {
            using (var client = new System.Net.Http.HttpClient())
            {
                // Name and score go into the body unescaped, so names must not contain & or =.
                var form = new System.Net.Http.StringContent("name=" + name + "&score=" + score + "&mode=regist");
                // A non-success status throws, which stops the test at the failed post.
                client.PostAsync("http://localhost:" + port + "/ClientBin/ranking.cgi", form).Result.EnsureSuccessStatusCode();
            }
        }
    }
}
