/*
 * Serves one byte array over HTTP on a loopback port. The constructor picks a free port, starts
 * the listener and runs Serve on a background task, which answers requests one at a time until the
 * listener stops. A GET gets the whole data or a Range slice. A HEAD reports m_size, which can
 * differ from the data's length. Dispose stops the listener, which ends the loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Game.Tests
{
    /// <summary>Serves one file on loopback, with HEAD and byte-range GETs, for download tests.</summary>
    public sealed class FileServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly byte[] m_data;
        private readonly long m_size;

        /// <param name="size">The size a HEAD tells; by default the data's.</param>
        public FileServer(byte[] data, long size = -1)
        {
            m_data = data;
            // A negative size means the HEAD reports the data's real length.
            m_size = size < 0 ? data.Length : size;
            int port = FreePort();
            Url = "http://127.0.0.1:" + port + "/file.bin";
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Start();
            Task.Run(Serve);
        }

        public string Url { get; }

        /// <summary>A loopback port no one listens on now.</summary>
        public static int FreePort()
        {
            // Port 0 lets the system choose a free port. The probe is stopped again so the port
            // can be used.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await m_listener.GetContextAsync();
                }
                catch (Exception)
                {
                    // Once Dispose stops the listener, the pending wait throws, and this return
                    // ends the loop.
                    return;
                }
                // Without a Range header the whole data is sent with the default status.
                int from = 0, to = m_data.Length - 1;
                string range = ctx.Request.Headers["Range"];
                if (range != null && range.StartsWith("bytes="))
                {
                    // "bytes=100-" reads from 100 to the end. "bytes=100-199" reads 100 through
                    // 199, with the end clamped to the last byte. Either way the answer is 206.
                    string[] parts = range.Substring(6).Split('-');
                    from = int.Parse(parts[0]);
                    if (parts[1].Length > 0) to = Math.Min(int.Parse(parts[1]), m_data.Length - 1);
                    ctx.Response.StatusCode = 206;
                }
                // For a GET of "bytes=100-199" the length is 199 − 100 + 1 = 100.
                ctx.Response.ContentLength64 = ctx.Request.HttpMethod == "HEAD" ? m_size : to - from + 1;
                if (ctx.Request.HttpMethod != "HEAD") await ctx.Response.OutputStream.WriteAsync(m_data, from, to - from + 1);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            m_listener.Stop();
        }
    }
}
