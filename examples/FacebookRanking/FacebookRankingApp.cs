// Example: the Facebook edition's ranking dialog, GameHelper.Facebook.Form.FormPostingHighScore, shown by an
// Application of its own and started through the plug-in stand-in. Give it the Facebook canvas page's
// address, with its query string, as --page.
using System.Windows;
using GameHelper.Facebook.Form;
using SilverlightHost;

namespace FacebookRanking
{
    public class FacebookRankingApp : Application
    {
        public const string UserId = "100001";

        public FacebookRankingApp()
        {
            Startup += (sender, e) =>
            {
                var form = new FormPostingHighScore(UserId);
                RootVisual = form;
                form.GetHighScore();
            };
        }

        public static int Main(string[] args) => PluginHost.Run(args, () => new FacebookRankingApp());
    }
}
