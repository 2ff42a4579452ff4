/*
 * Runs each GetHttpData downloader (to memory on one thread, to memory on several threads, and to
 * a file) against a loopback FileServer. Each job's Work coroutine is hosted on a throwaway
 * MonoBehaviour and driven by PlayerLoop.RunUntil with a 10-second limit. Constructor callbacks
 * report the name, the size, progress and errors. The failure tests check that an error is
 * reported and that IsDone stays false.
 */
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
        /// <summary>
        /// An empty MonoBehaviour, needed only because coroutines must be started on a component.
        /// </summary>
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
            // A fixed seed gives the same 5000 pseudo-random bytes on every run, so a truncated or
            // shifted download cannot match by chance, as all-zero data could.
            new System.Random(7).NextBytes(data);
            using var server = new FileServer(data);
            // The size is asked for before any download starts; 5000 is also the value each sizes
            // callback must later report.
            Assert.Equal(5000, AssetDownload.Instance.GetServerFileLength(server.Url));
            string dir = Directory.CreateTempSubdirectory().FullName;
            try
            {
                var names = new List<string>();
                var sizes = new List<long>();
                var progress = new List<float>();
                string error = null;
                // Only the latest message is kept, so a null at the end means no downloader
                // reported an error.
                Action<string, string, string> onError = (source, url, message) => error = message;

                var memory = new GetHttpDataToMemory_SingleThread(server.Url, "ab1", names.Add, sizes.Add, progress.Add, onError);
                Run(memory);
                Assert.Equal(data, memory.bytes);

                var multi = new GetHttpDataToMemory_MultiThread(server.Url, "ab2", names.Add, sizes.Add, progress.Add, onError);
                Run(multi);
                Assert.Equal(data, multi.bytes);

                // The sub folder does not exist yet, so the file downloader must create it.
                string file = dir + "/sub/file.bin";
                var toFile = new GetHttpDataToFile_SingleThread(server.Url, file, "ab3", names.Add, sizes.Add, progress.Add, onError);
                Run(toFile);
                Assert.Equal(data, File.ReadAllBytes(file));

                Assert.Null(error);
                Assert.Equal(new[] { "ab1", "ab2", "ab3" }, names);
                Assert.Equal(new long[] { 5000, 5000, 5000 }, sizes);
                // All three jobs share the progress list, so only its final value and a minimum of
                // one report per job are checked.
                Assert.Equal(1f, progress.Last());
                Assert.True(progress.Count >= 3);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // Each downloader is run until it reports an error; it must report one and not count as done.
        private static void AssertFails(Func<Action<string, string, string>, GetHttpData> make)
        {
            string error = null;
            GetHttpData job = make((source, url, message) => error = message);
            new GameObject("runner").AddComponent<Runner>().StartCoroutine(job.Work());
            // The wait also ends on IsDone, so a downloader that finishes instead of failing ends
            // the wait before the timeout; the next two asserts then catch it.
            Assert.True(PlayerLoop.RunUntil(() => error != null || job.IsDone(), 10f));
            Assert.NotNull(error);
            Assert.False(job.IsDone());
        }

        [Fact]
        public void EachDownloaderReportsAnErrorWhenTheServerRefusesTheDownload()
        {
            var server = new FileServer(new byte[5000]);
            // The server goes away once it has told the size, so the download itself is refused.
            Action<long> stop = size => server.Dispose();
            string dir = Directory.CreateTempSubdirectory().FullName;
            AssertFails(onError => new GetHttpDataToMemory_SingleThread(server.Url, "ab1", null, stop, null, onError));
            server = new FileServer(new byte[5000]);
            AssertFails(onError => new GetHttpDataToMemory_MultiThread(server.Url, "ab2", null, stop, null, onError));
            server = new FileServer(new byte[5000]);
            AssertFails(onError => new GetHttpDataToFile_SingleThread(server.Url, dir + "/file.bin", "ab3", null, stop, null, onError));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EachDownloaderReportsAnErrorWhenTheBodyIsShorterThanTheSize()
        {
            // The server tells a size of 6000 but holds only 5000 bytes, so every body comes up
            // short.
            using var server = new FileServer(new byte[5000], 6000);
            string dir = Directory.CreateTempSubdirectory().FullName;
            AssertFails(onError => new GetHttpDataToMemory_SingleThread(server.Url, "ab1", null, null, null, onError));
            AssertFails(onError => new GetHttpDataToMemory_MultiThread(server.Url, "ab2", null, null, null, onError));
            AssertFails(onError => new GetHttpDataToFile_SingleThread(server.Url, dir + "/file.bin", "ab3", null, null, null, onError));
            Directory.Delete(dir, true);
        }
    }
}
