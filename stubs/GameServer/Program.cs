// Game server stand-in: the console entry. The port comes from the command line (a number, or
// --port N), else from the client's own setting (Assets/StreamingAssets/config.json, field "t"),
// else the client's default 8844. Typed lines send every connected client a notice:
// "box <title> <text>" a message box, "tip <text>" a tiny tip.
using System;
using System.IO;
using System.Text.Json;
using System.Threading;
using com.lormenia.game.protobuf.data;

namespace GameServer
{
    public static class Program
    {
        public const int DefaultPort = 8844;

        public static void Main(string[] args)
        {
            Server server = new Server();
            int port = server.Start(PortFrom(args));
            Console.WriteLine("GameServer listening on 127.0.0.1:{0}", port);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 3 && parts[0] == "box")
                {
                    pbIdStringR box = new pbIdStringR();
                    box.ids.Add(parts[1]);
                    box.ids.Add(parts[2]);
                    Console.WriteLine("box sent to {0} clients", server.SendAll(Codes.SERVERMESSAGEBOX, box));
                }
                else if (parts.Length >= 2 && parts[0] == "tip")
                {
                    pbIdString tip = new pbIdString();
                    tip.id = line.Trim().Substring(3).Trim();
                    Console.WriteLine("tip sent to {0} clients", server.SendAll(Codes.SERVERTINYTIP, tip));
                }
                else if (parts.Length > 0)
                {
                    Console.WriteLine("commands: box <title> <text> | tip <text>");
                }
            }
            Thread.Sleep(Timeout.Infinite);
        }

        public static int PortFrom(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                int port;
                string arg = args[i] == "--port" && i + 1 < args.Length ? args[i + 1] : args[i];
                if (int.TryParse(arg, out port))
                {
                    return port;
                }
            }
            for (DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
            {
                string file = Path.Combine(dir.FullName, "Assets", "StreamingAssets", "config.json");
                if (File.Exists(file))
                {
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                    {
                        JsonElement t;
                        if (doc.RootElement.TryGetProperty("t", out t))
                        {
                            return t.GetInt32();
                        }
                    }
                    break;
                }
            }
            return DefaultPort;
        }
    }
}
