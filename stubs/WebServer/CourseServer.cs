// Stand-in for the course web server, on loopback: the time (currentTime), a score ranking
// (rank/get, rank/send) and the end-of-game report (a JSON POST), in the shapes the client's
// packets and GameInfoResult read. It holds no private key, so it cannot open the report's
// encrypted AES key or check its signature; it checks that the fields are there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace WebServer
{
    public sealed class CourseServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly List<(string id, string name, int score)> m_scores = new List<(string, string, int)>();

        /// <summary>Each end-of-game report received, as its JSON.</summary>
        public readonly List<JsonObject> Reports = new List<JsonObject>();

        public CourseServer(int port)
        {
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Start();
            Task.Run(Serve);
        }

        /// <summary>The port of the Constant table's testUrl.</summary>
        public static int PortFromSettings(string projectPath)
        {
            string file = Path.Combine(projectPath, "Assets", "Res", "Table", "Constant.asset");
            var cells = JsonNode.Parse(File.ReadAllText(file))["rows"][0]["cells"].AsArray();
            return new Uri((string)cells[13]).Port;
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
                    return;
                }
                string reply;
                int status = 200;
                try
                {
                    reply = Answer(ctx.Request);
                }
                catch (Exception e)
                {
                    status = 400;
                    reply = new JsonObject { ["success"] = false, ["msg"] = e.Message }.ToJsonString();
                }
                byte[] body = Encoding.UTF8.GetBytes(reply);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.ContentLength64 = body.Length;
                await ctx.Response.OutputStream.WriteAsync(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        private string Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath.Trim('/');
            if (request.HttpMethod == "POST")
            {
                using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
                return GameEnd(JsonNode.Parse(reader.ReadToEnd()).AsObject());
            }
            switch (path)
            {
                case "currentTime":
                    return new JsonObject { ["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }.ToJsonString();
                case "rank/get":
                    return Rank(request.QueryString["id"]);
                case "rank/send":
                    lock (m_scores)
                    {
                        string id = request.QueryString["id"];
                        m_scores.RemoveAll(s => s.id == id);
                        m_scores.Add((id, request.QueryString["name"] ?? "", int.Parse(request.QueryString["score"])));
                    }
                    return Rank(request.QueryString["id"]);
                default:
                    throw new ArgumentException("unknown action " + path);
            }
        }

        /// <summary>The player's place among the scores sent (1 is the best; 0 when none was sent),
        /// with the table in order.</summary>
        private string Rank(string id)
        {
            lock (m_scores)
            {
                var ordered = m_scores.OrderByDescending(s => s.score).ToList();
                var data = new JsonArray();
                foreach (var s in ordered) data.Add(new JsonObject { ["id"] = s.id, ["name"] = s.name, ["score"] = s.score });
                return new JsonObject { ["rank"] = ordered.FindIndex(s => s.id == id) + 1, ["data"] = data }.ToJsonString();
            }
        }

        private string GameEnd(JsonObject form)
        {
            foreach (string field in new[] { "m", "a", "classLessonId", "encryptionKey", "sign" })
            {
                if (form[field] == null) throw new ArgumentException("missing " + field);
            }
            lock (Reports) Reports.Add(form);
            var info = new JsonObject
            {
                ["teacherId"] = "", ["classLessonId"] = (string)form["classLessonId"], ["bookId"] = "", ["gameId"] = "",
                ["section"] = "", ["chapter"] = "", ["scoreList"] = "", ["createTime"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"), ["status"] = "1"
            };
            return new JsonObject
            {
                ["success"] = true, ["msg"] = "ok", ["resultCode"] = 0, ["mainCommand"] = 0, ["subCommand"] = 0,
                ["account"] = "", ["data"] = new JsonArray(info)
            }.ToJsonString();
        }

        public void Dispose()
        {
            m_listener.Stop();
        }
    }

    public static class Program
    {
        /// <summary>Usage: WebServer [--port N] [--project DIR]; the port defaults to the Constant
        /// table's testUrl.</summary>
        public static void Main(string[] args)
        {
            string project = Directory.GetCurrentDirectory();
            int port = 0;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--project") project = args[i + 1];
            }
            if (port == 0) port = CourseServer.PortFromSettings(project);
            using var server = new CourseServer(port);
            Console.WriteLine("course web server on 127.0.0.1:" + port);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
