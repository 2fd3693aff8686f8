// Stand-in for a remote service: an HttpListener on 127.0.0.1 and a free port, started and stopped by
// its caller. Each derived service answers from what the client sends.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Fusion.Stubs.Services
{
    /// <summary>
    /// Picks a free loopback port by opening a TcpListener on port 0, then, after Start, handles
    /// each request on a new task: gunzips the body when marked gzip, passes its text to Answer and
    /// replies in JSON, with status 400 and the message when reading or Answer throws.
    /// </summary>
    public abstract class LoopbackService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        protected LoopbackService()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            this.BaseUrl = $"http://127.0.0.1:{port}/";
            this.listener.Prefixes.Add(this.BaseUrl);
        }

        /// <summary>
        /// The service's base URL, ending in "/".
        /// </summary>
        public string BaseUrl { get; }

        /// <summary>
        /// Starts listening and gives back the base URL.
        /// </summary>
        public string Start()
        {
            this.listener.Start();
            _ = Task.Run(this.AcceptAsync);
            return this.BaseUrl;
        }

        public void Stop() => this.listener.Close();

        public void Dispose() => this.Stop();

        /// <summary>
        /// Answers one request with a status code and a JSON body.
        /// </summary>
        protected abstract (int Status, string Body) Answer(HttpListenerRequest request, string body);

        private async Task AcceptAsync()
        {
            while (this.listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await this.listener.GetContextAsync();
                }
                catch (Exception) when (!this.listener.IsListening)
                {
                    return;
                }

                _ = Task.Run(() => this.Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            (int Status, string Body) answer;
            try
            {
                Stream input = context.Request.InputStream;
                if (string.Equals(context.Request.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                {
                    input = new GZipStream(input, CompressionMode.Decompress);
                }

                using (var reader = new StreamReader(input, Encoding.UTF8))
                {
                    answer = this.Answer(context.Request, reader.ReadToEnd());
                }
            }
            catch (Exception exception)
            {
                answer = (400, "{\"error\":" + System.Text.Json.JsonSerializer.Serialize(exception.Message) + "}");
            }

            var bytes = Encoding.UTF8.GetBytes(answer.Body);
            context.Response.StatusCode = answer.Status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
