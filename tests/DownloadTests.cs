using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eel.AssetBundles;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 20: the three downloaders fetch a file from loopback, reporting size and progress.</summary>
    public class DownloadTests : SceneTest
    {
        private sealed class Runner : MonoBehaviour { }

        private static void Run(GetHttpData job)
        {
            new GameObject("runner").AddComponent<Runner>().StartCoroutine(job.Work());
            Assert.True(PlayerLoop.RunUntil(job.IsDone, 10f));
        }

        [Fact]
        public void EachDownloaderFetchesTheWholeFileWithItsProgress()
        {
            byte[] data = new byte[5000];
            new System.Random(7).NextBytes(data);
            using var server = new FileServer(data);
            Assert.Equal(5000, AssetDownload.Instance.GetServerFileLength(server.Url));
            string dir = Directory.CreateTempSubdirectory().FullName;
            try
            {
                var names = new List<string>();
                var sizes = new List<long>();
                var progress = new List<float>();
                string error = null;
                Action<string, string, string> onError = (source, url, message) => error = message;

                var memory = new GetHttpDataToMemory_SingleThread(server.Url, "ab1", names.Add, sizes.Add, progress.Add, onError);
                Run(memory);
                Assert.Equal(data, memory.bytes);

                var multi = new GetHttpDataToMemory_MultiThread(server.Url, "ab2", names.Add, sizes.Add, progress.Add, onError);
                Run(multi);
                Assert.Equal(data, multi.bytes);

                string file = dir + "/sub/file.bin";
                var toFile = new GetHttpDataToFile_SingleThread(server.Url, file, "ab3", names.Add, sizes.Add, progress.Add, onError);
                Run(toFile);
                Assert.Equal(data, File.ReadAllBytes(file));

                Assert.Null(error);
                Assert.Equal(new[] { "ab1", "ab2", "ab3" }, names);
                Assert.Equal(new long[] { 5000, 5000, 5000 }, sizes);
                Assert.Equal(1f, progress.Last());
                Assert.True(progress.Count >= 3);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
