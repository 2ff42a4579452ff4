using System;
using System.IO;
using Path = System.IO.Path;
using Eel;
using UnityEngine;
using UnityStandIn;

namespace Game.Tests
{
    /// <summary>The boot scene's UI part without GameMgr, for tests that tick the Framework
    /// themselves (the whole scene is Host.BootScene): UIRoot/UGUI with the layer paths, the UGUI
    /// loading and busy windows, and the Framework with its Service.</summary>
    public static class BootScene
    {
        public static void Build()
        {
            PlayerLoop.BuildScene(() =>
            {
                Transform ugui = new GameObject("UGUI", typeof(RectTransform)).transform;
                ugui.SetParent(new GameObject("UIRoot").transform, false);
                foreach (string path in WindowDef.uGuiLayerPathDict.Values)
                {
                    Transform parent = ugui;
                    foreach (string name in path.Split('/'))
                    {
                        Transform child = parent.Find(name) ?? new GameObject(name, typeof(RectTransform)).transform;
                        child.SetParent(parent, false);
                        parent = child;
                    }
                }
                Transform loading = ugui.Find(WindowDef.LayerLoading);
                new GameObject("LoadingWindow", typeof(Eel.UGUI.LoadingWindow)).transform.SetParent(loading, false);
                new GameObject("BusyWindow", typeof(Eel.UGUI.BusyWindow)).transform.SetParent(loading, false);
            });
            new Framework().Initialize();
        }

        /// <summary>Frames at real speed, each with Framework.Update as GameMgr.Update runs it.</summary>
        public static bool RunUntil(Func<bool> done, float seconds = 10f)
        {
            return PlayerLoop.RunUntil(done, seconds, () => Framework.Instance.Update());
        }

        /// <summary>Points the client's setting (StreamingAssets/config.json) at a game server on
        /// this port, in a copy of the project that shares Assets/Res; Dispose goes back.</summary>
        public static IDisposable GameServerAt(int port)
        {
            string project = PlayerLoop.ProjectPath;
            string temp = Directory.CreateTempSubdirectory().FullName;
            string res = Path.Combine(temp, "Assets", "Res");
            Directory.CreateDirectory(Path.Combine(temp, "Assets", "StreamingAssets"));
            Directory.CreateSymbolicLink(res, Path.Combine(project, "Assets", "Res"));
            File.WriteAllText(Path.Combine(temp, "Assets", "StreamingAssets", "config.json"), "{\"ip\": \"127.0.0.1\", \"t\": " + port + "}");
            PlayerLoop.ProjectPath = temp;
            return new Restore(() =>
            {
                PlayerLoop.ProjectPath = project;
                Directory.Delete(res);
                Directory.Delete(temp, true);
            });
        }

        private sealed class Restore : IDisposable
        {
            private readonly Action m_undo;
            public Restore(Action undo) { m_undo = undo; }
            public void Dispose() { m_undo(); }
        }
    }
}
