/*
 * Fetches a ranking list over HTTP and turns the XML reply into RankingData rows for a subscriber.
 * Both Get methods build a relative ranking.php URL from the hosting page's query string, cancel
 * any request still running on the one shared WebClient, and start an asynchronous download. The
 * completion handler then reports either RankingError with a message or RankingReceive with the
 * parsed list. Because both requests share one client, a newer call cancels the older one, and
 * that cancelled download still reports through RankingError as "canceled".
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Windows.Browser;
using System.Net;

namespace GameHelper.Facebook
{
    public class Ranking
    {
        /// <summary>
        /// One client serves every request, so the requests share its busy state and its single
        /// completion handler.
        /// </summary>
        private WebClient client = new WebClient();
        public Ranking()
        {
            client.Encoding = Encoding.UTF8;
            // The handler is attached once, so every finished download, whether successful, failed
            // or cancelled, goes through client_DownloadStringCompleted.
            client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
        }

        /// <summary>
        /// Must be set before GetRankingBetweenFriends; it is appended as written as the userid
        /// parameter.
        /// </summary>
        public String userid;

        // ランキングを取得する
        public void GetRankingBetweenFriends()
        {
            if (client.IsBusy)
            {
                client.CancelAsync();
            }
            // The page query normally starts with "?", so the extra parameters are joined with
            // "&". For example, a page query "?a=1" and userid "42" give
            // "ranking.php?a=1&userid=42&" followed by the GetFoolCache string.
            string url = "ranking.php" + HtmlPage.Document.DocumentUri.Query + "&userid=" + userid + "&" + Data.FoolCache.GetFoolCache();
            Uri uri = new Uri(url, UriKind.Relative);
            client.DownloadStringAsync(uri);
        }

        public void GetRankingOverall()
        {
            if (client.IsBusy)
            {
                client.CancelAsync();
            }
            // This URL differs from the friends request only in leaving out the userid parameter.
            string url = "ranking.php" + HtmlPage.Document.DocumentUri.Query + "&" + Data.FoolCache.GetFoolCache();
            Uri uri = new Uri(url, UriKind.Relative);
            client.DownloadStringAsync(uri);
        }

        public void Cancel()
        {
            // A cancelled download still completes with Cancelled set, so subscribers get
            // RankingError("canceled") rather than nothing.
            client.CancelAsync();
        }

        private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                //エラー処理
                OnError("canceled");
                return;
            }
            if (e.Error != null)
            {
                //エラー処理
                OnError(e.Error.ToString());
                return;
            }

            //スコアデータの取得
            try
            {
                // Malformed XML or a missing or non-numeric score attribute throws here or during
                // ToList, and the catch below reports it through RankingError.
                XDocument doc = XDocument.Parse(e.Result);
                // The LINQ query is lazy, so temprank only advances when ToList enumerates. Ranks
                // therefore follow document order: the first user element gets 1, the second 2,
                // and so on.
                int temprank = 1;
                // Each user element yields one row. A score attribute "1234567" becomes the text
                // "1,234,567" through the invariant N0 format, a URL-encoded name such as "A%20B"
                // is decoded to "A B", and a missing pic_square attribute leaves null.
                var query =
                    from bbs_response in doc.Descendants("user")
                    select new RankingData
                    {
                        Rank = temprank++,
                        date = "",
                        Name = HttpUtility.UrlDecode(((string)bbs_response.Attribute("name"))),
                        Score = string.Format("{0}",uint.Parse(((string)bbs_response.Attribute("score"))).ToString("N0", System.Globalization.CultureInfo.InvariantCulture)), // scoreはuint
                        pic_square = ((string)bbs_response.Attribute("pic_square"))
                    };
                List<RankingData> rankingdata = query.ToList<RankingData>();

                // Subscribers run synchronously inside this try, so an exception they throw is
                // caught below and reported again as RankingError.
                OnReceive(rankingdata);
            }
            catch (Exception error)
            {
                //エラー処理
                OnError(error.ToString());
            }
        }
        public delegate void RankingErrorHandler(object sender, RankingErrorEventArgs e);
        /// <summary>
        /// A plain delegate field that a caller assigns directly; while it is null, error messages
        /// are dropped.
        /// </summary>
        public RankingErrorHandler RankingError;

        protected void OnError(string error)
        {
            RankingErrorEventArgs args = new RankingErrorEventArgs();
            args.Error = error;

            // RankingError != nullならば、EventHandlerを呼び出し先に渡す
            if (RankingError != null)
            {
                this.RankingError(this, args);
            }
        }

        public delegate void RankingReceiveHandler(object sender, RankingReceiveEventArgs e);
        /// <summary>
        /// Same pattern as RankingError: while this field is null, parsed rankings are dropped.
        /// </summary>
        public RankingReceiveHandler RankingReceive;

        protected void OnReceive(List<RankingData> rankingdata)
        {
            RankingReceiveEventArgs args = new RankingReceiveEventArgs();
            args.data = rankingdata;

            // RankingReceive != nullならば、EventHandlerを呼び出し先に渡す
            if (RankingReceive != null)
            {
                this.RankingReceive(this, args);
            }
        }

    }
}
