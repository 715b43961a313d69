/*
 * Serves the Files map over HTTP on a loopback port for the update tests. The port comes from
 * binding a TcpListener to port 0 and releasing it. Each handled request first re-arms
 * BeginGetContext, so the listener keeps accepting until Dispose closes it. A path not in Files
 * gets 404, and a HEAD request gets the length with no body. Test parallelization is off for the
 * assembly because the tests share static state such as UpdateConfig.Instance and
 * UpdateStatus.Result.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanvoLia.Tests
{
    /// <summary>
    /// an update server of the test's own on 127.0.0.1 and a free port, serving Files
    /// </summary>
    class TestServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly string URL;

        public TestServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            URL = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(URL);
            listener.Start();
            listener.BeginGetContext(Serve, null);
        }

        private void Serve(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                // Once Dispose has closed the listener, the pending EndGetContext throws, and
                // returning here ends the accept loop.
                context = listener.EndGetContext(result);
            }
            catch (Exception)
            {
                return;
            }
            listener.BeginGetContext(Serve, null);
            byte[] body;
            // The key is the path without its leading slash, so a request for URL + "version.txt"
            // looks up "version.txt".
            if (!Files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out body))
                context.Response.StatusCode = 404;
            else
            {
                context.Response.ContentLength64 = body.Length;
                if (context.Request.HttpMethod != "HEAD")
                    context.Response.OutputStream.Write(body, 0, body.Length);
            }
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
