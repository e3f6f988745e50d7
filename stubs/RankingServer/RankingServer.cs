// Stand-in for the game's web server scripts: ranking.cgi (GameHelper.Normal.Ranking posts to it) and
// ranking.php (GameHelper.Facebook.Ranking reads it), answering from one list of scores kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace RankingServer
{
    public class RankingServer : IDisposable
    {
        private class Entry
        {
            public string Name;
            public uint Score;
            public string Date;
            public string Host;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly List<Entry> entries = new List<Entry>();

        public RankingServer(int port)
        {
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public static int Main(string[] args)
        {
            int port = 8080;
            if (args.Length == 2 && args[0] == "--port") port = int.Parse(args[1]);
            using (new RankingServer(port))
            {
                Console.WriteLine("Ranking server stand-in on http://localhost:" + port + "/ (ranking.cgi, ranking.php); Ctrl+C ends it.");
                Task.Delay(-1).Wait();
            }
            return 0;
        }

        public void Dispose() => listener.Close();

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                using (var response = context.Response)
                {
                    var path = context.Request.Url.AbsolutePath;
                    XElement answer;
                    lock (entries)
                    {
                        if (path.EndsWith("ranking.cgi") && context.Request.HttpMethod == "POST")
                            answer = Cgi(ReadForm(context.Request), context.Request.RemoteEndPoint.Address.ToString());
                        else if (path.EndsWith("ranking.php") && context.Request.HttpMethod == "GET")
                            answer = new XElement("users", Best().Select(e => new XElement("user",
                                new XAttribute("name", WebUtility.UrlEncode(e.Name)), new XAttribute("score", e.Score), new XAttribute("pic_square", ""))));
                        else
                            answer = null;
                    }
                    if (answer == null)
                    {
                        response.StatusCode = 404;
                        continue;
                    }
                    var body = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
                    response.ContentType = "text/xml; charset=utf-8";
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
        }

        // mode=regist with name and score stores the entry, then answers as a plain read does.
        private XElement Cgi(Dictionary<string, string> form, string host)
        {
            if (form.TryGetValue("mode", out var mode) && mode == "regist")
            {
                form.TryGetValue("name", out var name);
                form.TryGetValue("score", out var score);
                var isNumber = uint.TryParse(score, out var value);
                var reason = string.IsNullOrEmpty(name) ? "no name" : !isNumber ? "score is not a number" : null;
                if (reason != null) return new XElement("rankings", new XElement("result", "NG " + reason));
                entries.Add(new Entry { Name = name, Score = value, Date = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), Host = host });
            }
            return new XElement("rankings", new XElement("result", "OK"), Best().Select(e => new XElement("ranking",
                new XAttribute("name", WebUtility.UrlEncode(e.Name)), new XAttribute("score", e.Score),
                new XAttribute("date", e.Date), new XAttribute("host", e.Host))));
        }

        private IEnumerable<Entry> Best() => entries.OrderByDescending(e => e.Score).ToList();

        private static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                return reader.ReadToEnd().Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(pair => pair.Split('=', 2))
                    .GroupBy(pair => WebUtility.UrlDecode(pair[0]))
                    .ToDictionary(g => g.Key, g => WebUtility.UrlDecode(g.Last().Length > 1 ? g.Last()[1] : ""));
            }
        }
    }
}
