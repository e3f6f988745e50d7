/*
 * Client for an online ranking service, reached through a CGI path relative to where the
 * application is hosted. PostScore and GetScore both send form-encoded POST bodies through one
 * shared WebClient, and a single completion handler parses every XML response the same way. If the
 * response has exactly one "result" element reading "OK", its "ranking" elements become
 * RankingData entries and go to RankingReceive. Cancellation, transport errors, parse failures and
 * other result codes go to RankingError as text.
 */
using System;
using System.Net;
using System.Linq;
using System.Windows.Browser;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace GameHelper.Normal
{
    /// <summary>
    /// Carries the text given to RankingError: "canceled", an exception's text, or a result code
    /// other than OK.
    /// </summary>
    public class RankingErrorEventArgs : EventArgs
    {
        public string Error;
    }

    /// <summary>
    /// Carries the ranking entries parsed from one response, in document order.
    /// </summary>
    public class RankingReceiveEventArgs : EventArgs
    {
        public List<RankingData> data;
    }

    public class RankingData
    {
        private int rank = 0;
        private string score = null;
        private string name = null;

        /// <summary>
        /// Raw attribute strings from the response; null when the attribute is absent.
        /// </summary>
        public string date;
        public string host;

        public int Rank
        {
            get { return rank; }
            set { rank = value; }
        }


        public string Score
        {
            get { return score; }
            set { score = value; }
        }


        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }


    /// <summary>
    /// Holds the text of one "result" element; only the value "OK" counts as success.
    /// </summary>
    public class Result
    {
        public string resultcode;
    }

    public class Ranking
    {
        public delegate void RankingErrorHandler(object sender, RankingErrorEventArgs e);
        public delegate void RankingReceiveHandler(object sender, RankingReceiveEventArgs e);

        /// <summary>
        /// Relative path of the ranking endpoint; it can be changed through CgiName before a
        /// request is sent.
        /// </summary>
        private string cginame = "ranking.cgi";
        private WebClient client = new WebClient();

        private bool IsPosting = false;

        /// <summary>
        /// Public delegate fields, not events; each is invoked only when it is non-null.
        /// </summary>
        public Ranking.RankingErrorHandler RankingError;
        public Ranking.RankingReceiveHandler RankingReceive;

        // Construct
        public Ranking()
        {
            // One completion handler serves both PostScore and GetScore, so either response is
            // parsed the same way.
            client.UploadStringCompleted += new UploadStringCompletedEventHandler(client_UploadStringCompleted);
        }

        public string CgiName
        {
            get { return cginame; }
            set { cginame = value; }
        }

        // POST
        public void PostScore(string name, string score)
        {
            // Only the name is URL-encoded; the score is inserted as given, so the caller must
            // pass form-safe text.
            string content = string.Format("name={0}&score={1}&mode=regist&hoge=RANKING_KEY_PLACEHOLDER",
                                           HttpUtility.UrlEncode(name), score);

            client.UploadStringAsync(new Uri(cginame, UriKind.Relative), "POST", content);
        }

        // GET
        public void GetScore()
        {
            // The fetch request sends only the fixed key field, and its response is handled by the
            // same completion path.
            string content = string.Format("hoge=RANKING_KEY_PLACEHOLDER");

            client.UploadStringAsync(new Uri(cginame, UriKind.Relative), "POST", content);
        }

        // cancel
        public void Cancel()
        {
            // A cancelled request still completes and is reported through RankingError as
            // "canceled".
            client.CancelAsync();
        }

        private void client_UploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            IsPosting = false;

            if (e.Cancelled)
            {
                OnError("canceled");
                return;
            }
            else if (e.Error != null)
            {
                OnError(e.Error.ToString());
                return;
            }

            try
            {
                // Malformed XML throws here and is reported by the catch below.
                XDocument xDoc = XDocument.Parse(e.Result);

                var resultxml =
    from ranking_response in xDoc.Descendants("result")
    select new Result
    {
        resultcode = ranking_response.Value
    };

                List<Result> resultlist = resultxml.ToList();

                int temprank = 1;
                // Success needs exactly one result element equal to "OK". With zero result
                // elements, the index in the next branch throws and the catch reports it. With two
                // or more, where the first reads "OK", control falls to the empty-list branch.
                if (resultlist.Count() == 1 && resultlist[0].resultcode == "OK")
                {
                    var rankingxml =
    from bbs_response in xDoc.Descendants("ranking")
    select new RankingData
    {
        // Ranks are assigned while ToList runs the query once, so entries get 1, 2, 3 and so on in
        // document order.
        Rank = temprank++,
        date = (string)bbs_response.Attribute("date"),
        Name = HttpUtility.UrlDecode((string)bbs_response.Attribute("name")),
        Score = uint.Parse((string)bbs_response.Attribute("score")).ToString("N0", CultureInfo.InvariantCulture),
        host = (string)bbs_response.Attribute("host")
    };

                    List<RankingData> rankinglist = rankingxml.ToList();
                    OnReceive(rankinglist);
                }
                else if (resultlist[0].resultcode != "OK")
                {
                    OnError(resultlist[0].resultcode);
                    return;
                }
                else
                {
                    OnReceive(new List<RankingData>());
                }

            }

            catch (Exception ex)
            {
                OnError(ex.ToString());
                return;
            }

        }


        /// <summary>
        /// Does nothing when no error handler is attached.
        /// </summary>
        protected void OnError(string error)
        {
            if (RankingError != null)
            {
                RankingErrorEventArgs args = new RankingErrorEventArgs();
                args.Error = error;
                RankingError(this, args);
            }
        }

        /// <summary>
        /// Does nothing when no receive handler is attached.
        /// </summary>
        protected void OnReceive(List<RankingData> rankingdata)
        {
            if (RankingReceive != null)
            {
                RankingReceiveEventArgs args = new RankingReceiveEventArgs();
                args.data = rankingdata;
                RankingReceive(this, args);
            }
        }
    }
}
