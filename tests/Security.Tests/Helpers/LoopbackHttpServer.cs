/*
 * Serves HTTP on a free loopback port, lets a test script each response through a handler
 * delegate, and exposes what the client sent. The constructor picks a port, starts the listener
 * and launches the receive loop without awaiting it. Requests are then handled one at a time, and
 * each body is read fully as UTF-8 before the handler sees it. Dispose closes the listener, which
 * ends the loop.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Security.Tests.Helpers
{
    /// <summary>
    /// A stand-in HTTP server on 127.0.0.1 that answers each request through the test's handler
    /// and records the last request.
    /// </summary>
    public sealed class LoopbackHttpServer : IDisposable
    {
        private readonly HttpListener _Listener = new HttpListener();
        private readonly Func<HttpListenerRequest, string, (int Status, string Body)> _Handler;

        public LoopbackHttpServer(Func<HttpListenerRequest, string, (int Status, string Body)> handler)
        {
            _Handler = handler;
            // Binding to port 0 makes the operating system choose a free port. Stopping the probe
            // releases that port so the HttpListener can claim it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _Listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            _Listener.Start();
            Task.Run(LoopAsync);
        }

        public int Port { get; }
        public Uri BaseAddress => new Uri($"http://127.0.0.1:{Port}/");
        public HttpListenerRequest LastRequest { get; private set; }
        public string LastBody { get; private set; }

        private async Task LoopAsync()
        {
            while (_Listener.IsListening)
            {
                HttpListenerContext context;
                // Once the listener is closed, the pending wait throws, and returning here ends
                // the loop.
                try { context = await _Listener.GetContextAsync(); }
                catch (Exception) { return; }
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    LastBody = await reader.ReadToEndAsync();
                LastRequest = context.Request;
                var (status, body) = _Handler(context.Request, LastBody);
                context.Response.StatusCode = status;
                // A null body from the handler is sent as an empty response.
                var bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => _Listener.Close();
    }
}
