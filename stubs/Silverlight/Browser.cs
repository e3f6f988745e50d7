// Stand-in for the Silverlight runtime, System.Windows.Browser: there is no page, so the page's address
// is a setting of the host and a script the application runs is written to the host's error output.
using System.Net;
using System.Windows.Interop;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlDocument Document { get; } = new HtmlDocument();
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlDocument
    {
        public Uri DocumentUri => Plugin.Page;
    }

    public class HtmlWindow
    {
        public object Eval(string code)
        {
            Plugin.Error.WriteLine(code);
            return null;
        }
    }

    public static class HttpUtility
    {
        public static string UrlEncode(string url) => WebUtility.UrlEncode(url);

        public static string UrlDecode(string url) => WebUtility.UrlDecode(url);
    }
}
