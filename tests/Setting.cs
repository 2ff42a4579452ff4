using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityStandIn;
using Path = System.IO.Path;

namespace Game.Tests
{
    /// <summary>Points the client's setting (StreamingAssets/config.json) at a game server on a
    /// port, in a copy of the project that shares Assets/Res and ProjectSettings (the layers);
    /// Dispose goes back.</summary>
    public sealed class Setting : IDisposable
    {
        private readonly string m_project = PlayerLoop.ProjectPath;
        private readonly string m_temp = Directory.CreateTempSubdirectory().FullName;

        public static Setting GameServerAt(int port)
        {
            return new Setting(port);
        }

        private Setting(int port)
        {
            Directory.CreateDirectory(Path.Combine(m_temp, "Assets", "StreamingAssets"));
            Directory.CreateSymbolicLink(Path.Combine(m_temp, "Assets", "Res"), Path.Combine(m_project, "Assets", "Res"));
            Directory.CreateSymbolicLink(Path.Combine(m_temp, "ProjectSettings"), Path.Combine(m_project, "ProjectSettings"));
            File.WriteAllText(Path.Combine(m_temp, "Assets", "StreamingAssets", "config.json"), "{\"ip\": \"127.0.0.1\", \"t\": " + port + "}");
            PlayerLoop.ProjectPath = m_temp;
        }

        public void Dispose()
        {
            PlayerLoop.ProjectPath = m_project;
            Directory.Delete(Path.Combine(m_temp, "Assets", "Res"));
            Directory.Delete(Path.Combine(m_temp, "ProjectSettings"));
            Directory.Delete(m_temp, true);
        }
    }

    /// <summary>Points the Constant table's URLs, which the game posts to, at a free loopback port
    /// for the course web server; Dispose loads the table's own rows again.</summary>
    public sealed class WebSetting : IDisposable
    {
        public readonly int Port;

        public WebSetting()
        {
            Port = FileServer.FreePort();
            ConfigTable.ConstantRefMgr.Init(Rows("http://127.0.0.1:" + Port + "/"));
        }

        private static List<List<string>> Rows(string url)
        {
            string file = Path.Combine(PlayerLoop.ProjectPath, "Assets", "Res", "Table", "Constant.asset");
            return JsonNode.Parse(File.ReadAllText(file))["rows"].AsArray()
                .Select(row => row["cells"].AsArray().Select((cell, i) => url != null && i >= 11 && i <= 13 ? url : (string)cell).ToList())
                .ToList();
        }

        public void Dispose()
        {
            ConfigTable.ConstantRefMgr.Init(Rows(null));
        }
    }
}
