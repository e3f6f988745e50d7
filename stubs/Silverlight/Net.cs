// Stand-in for Silverlight's System.Net.WebClient: a relative address resolves against the address the
// .xap came from, HttpClient does the transfer and the completed events are raised through the Dispatcher.
using System.ComponentModel;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace System.Net
{
    public class DownloadStringCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly string result;

        internal DownloadStringCompletedEventArgs(string result, Exception error, bool cancelled)
            : base(error, cancelled, null)
        {
            this.result = result;
        }

        public string Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return result;
            }
        }
    }

    public delegate void DownloadStringCompletedEventHandler(object sender, DownloadStringCompletedEventArgs e);

    public class UploadStringCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly string result;

        internal UploadStringCompletedEventArgs(string result, Exception error, bool cancelled)
            : base(error, cancelled, null)
        {
            this.result = result;
        }

        public string Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return result;
            }
        }
    }

    public delegate void UploadStringCompletedEventHandler(object sender, UploadStringCompletedEventArgs e);

    public class WebClient
    {
        private static readonly HttpClient http = new HttpClient();

        private CancellationTokenSource pending;

        public Encoding Encoding { get; set; } = Encoding.UTF8;

        public bool IsBusy => pending != null;

        public event DownloadStringCompletedEventHandler DownloadStringCompleted;
        public event UploadStringCompletedEventHandler UploadStringCompleted;

        public void DownloadStringAsync(Uri address)
        {
            Start(HttpMethod.Get, address, null,
                  (result, error, cancelled) => DownloadStringCompleted?.Invoke(this, new DownloadStringCompletedEventArgs(result, error, cancelled)));
        }

        public void UploadStringAsync(Uri address, string method, string data)
        {
            Start(new HttpMethod(method), address, data,
                  (result, error, cancelled) => UploadStringCompleted?.Invoke(this, new UploadStringCompletedEventArgs(result, error, cancelled)));
        }

        // The operation under way ends as cancelled; the client is free for the next one.
        public void CancelAsync()
        {
            pending?.Cancel();
            pending = null;
        }

        private void Start(HttpMethod method, Uri address, string data, Action<string, Exception, bool> completed)
        {
            if (IsBusy) throw new NotSupportedException("WebClient does not support concurrent I/O operations.");
            var operation = pending = new CancellationTokenSource();
            var uri = address.IsAbsoluteUri ? address : new Uri(Application.Current.Host.Source, address);
            var dispatcher = Deployment.Current.Dispatcher;
            Task.Run(async () =>
            {
                string result = null;
                Exception error = null;
                try
                {
                    // No cross-domain policy file is fetched or checked before the request,
                    // whereas Silverlight does so for an address outside the domain the .xap came
                    // from.
                    var request = new HttpRequestMessage(method, uri);
                    if (data != null) request.Content = new StringContent(data, Encoding);
                    using (var response = await http.SendAsync(request, operation.Token))
                    {
                        // The message names the actual status, whereas Silverlight's browser HTTP
                        // stack reports every error status as NotFound.
                        if (!response.IsSuccessStatusCode)
                            throw new WebException("The remote server returned an error: " + response.StatusCode + ".");
                        result = Encoding.GetString(await response.Content.ReadAsByteArrayAsync(operation.Token));
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                dispatcher.BeginInvoke(() =>
                {
                    if (pending == operation) pending = null;
                    var cancelled = operation.IsCancellationRequested;
                    completed(cancelled ? null : result, cancelled ? null : error, cancelled);
                });
            });
        }
    }
}
