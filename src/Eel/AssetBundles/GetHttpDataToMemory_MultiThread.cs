/*
 * Downloads one URL into memory by fetching byte ranges on parallel threads and joining them into
 * the inherited bytes field. Work gets the server length on the coroutine's own thread and splits
 * it into ThreadNum slices. It starts one HttpMultiThreadDownload per slice, then polls once per
 * frame, summing each slice's received count for progress, until no worker thread is alive. Only
 * when every slice is full are the slices copied in order into one array; IsDone turns true once
 * that array is assigned. Progress and error callbacks run on the coroutine's thread, while each
 * worker writes only its own buffer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Threading;
using ZipUtils;
namespace Eel.AssetBundles
{
    public class GetHttpDataToMemory_MultiThread : GetHttpData
    {
        /// <summary>
        /// Fetches one inclusive byte range into its own array, sized to the slice. point counts
        /// the bytes received so far and is read by the polling loop in Work.
        /// </summary>
        public class HttpMultiThreadDownload
        {
            public byte[] bytes;
            HttpWebRequest request;
            int startPos;
            int length;
            int threadId;
            const int buffSize = 1024;
            int point;
            Stream ns;
            public HttpMultiThreadDownload(string url, int startPos, int length, int threadId)
            {
                request = (HttpWebRequest)WebRequest.Create(url);
                this.startPos = startPos;
                this.length = length;
                this.threadId = threadId;
                bytes = new byte[length];
            }
            public void Receive()
            {
                byte[] buffer = new byte[buffSize];
                int result = 0;
                point = 0;
                try
                {
                    // The end is inclusive, so a slice that starts at 500 with length 501 asks for
                    // bytes 500 to 1000.
                    request.AddRange(startPos, startPos + length - 1);
                    ns = request.GetResponse().GetResponseStream();
                    result = ns.Read(buffer, 0, buffSize);
                    while (result > 0)
                    {
                        // Each chunk goes at the next free offset. A response longer than the
                        // slice makes BlockCopy throw, and the catch only logs it.
                        Buffer.BlockCopy(buffer, 0, bytes, point, result);
                        point += result;
                        result = ns.Read(buffer, 0, buffSize);
                    }
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError(e.Message);
                }
                finally
                {
                    if (ns != null)
                    {
                        ns.Close();
                    }
                    request.Abort();
                }
            }
            public int GetReadSize()
            {
                return point;
            }
        }
        private const int ReadWriteTimeOut = 2000;//超时等待  
        private const int TimeOutWait = 5000;//超时等待  
        public bool isThreadStop = true;//线程开启关闭
        private ThreadPriority threadPriority = ThreadPriority.Normal;//线程优先级别		
        private int ThreadNum = 2;
        public bool[] ThreadStatus { get; set; }
        public int[] StartPos { get; set; }
        public int[] FileSize { get; set; }
        public bool IsMerge { get; set; }
        private string assetBundleName;
        private Action<string> manifestNameCb;
        private Action<long> manifestSizeCb;
        private Action<float> progressCb;
        private Action<string, string, string> errorCb;
        public GetHttpDataToMemory_MultiThread(string url, string assetBundleName,
            Action<string> manifestNameCb, Action<long> manifestSizeCb,
            Action<float> progressCb, Action<string, string, string> errorCb)
        {
            this.url = url;
            this.assetBundleName = assetBundleName;
            this.manifestNameCb = manifestNameCb;
            this.manifestSizeCb = manifestSizeCb;
            this.progressCb = progressCb;
            this.errorCb = errorCb;
        }
        public override IEnumerator Work()
        {
            AssetMgr.ABLog(string.Format("\t\t下载服务器的 {0}", url));
            if (manifestNameCb != null)
            {
                manifestNameCb(assetBundleName);
            }
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            float lastProgress = 0;
            float progress = 0;
            isThreadStop = false;
            long totalLength = 0;
            //获取服务器端的文件实际大小
            try
            {
                totalLength = SingletonSpawningMonoBehaviour<AssetDownload>.Instance.GetServerFileLength(url);
                if (manifestSizeCb != null)
                {
                    manifestSizeCb(totalLength);
                }
            }
            catch (Exception e)
            {
                if (errorCb != null)
                {
                    errorCb(typeof(GetHttpDataToFile_SingleThread).ToString(), url, e.Message);
                }
                yield break;
            }
            // Slice offsets and sizes are int, so a negative or larger length is reported and the
            // coroutine ends with bytes still null.
            if (totalLength < 0 || totalLength > int.MaxValue)
            {
                if (errorCb != null)
                {
                    errorCb(typeof(GetHttpDataToMemory_MultiThread).ToString(), url, string.Format("Invalid file length: {0}", totalLength));
                }
                yield break;
            }
            ThreadStatus = new bool[ThreadNum];
            StartPos = new int[ThreadNum];
            FileSize = new int[ThreadNum];
            // Example: 1001 bytes over 2 threads gives fileSize 500 and lastFileSize 501. The
            // slices start at 0 and 500, with lengths 500 and 501; only the last slice takes the
            // remainder.
            int fileSize = (int)totalLength / ThreadNum;
            int lastFileSize = fileSize + (int)totalLength % ThreadNum;
            for (int i = 0; i < ThreadNum; i++)
            {
                ThreadStatus[i] = false;
                if (i < ThreadNum - 1)
                {
                    StartPos[i] = fileSize * i;
                    FileSize[i] = fileSize;
                }
                else
                {
                    StartPos[i] = fileSize * i;
                    FileSize[i] = lastFileSize;
                }
            }
            Thread[] threads = new Thread[ThreadNum];
            HttpMultiThreadDownload[] httpDownloads = new HttpMultiThreadDownload[ThreadNum];
            for (int i = 0; i < ThreadNum; i++)
            {
                httpDownloads[i] = new HttpMultiThreadDownload(url, StartPos[i], FileSize[i], i);
                // Each thread runs Receive on its own download object, so the slices never share a
                // buffer.
                threads[i] = new Thread(httpDownloads[i].Receive);
                threads[i].Name = string.Format("线程{0}:", i);
                try
                {
                    threads[i].IsBackground = true;
                    //设置线程优先级
                    threads[i].Priority = threadPriority;
                    //开始线程
                    threads[i].Start();//启动线程
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.Log(e.Message);
                }
            }
            int readWriteLength = 0;
            while (true)
            {
                // Reset each frame because GetReadSize returns running totals, not increments.
                readWriteLength = 0;
                for (int i = 0; i < ThreadNum; i++)
                {
                    readWriteLength += httpDownloads[i].GetReadSize();
                }
                // Reported at most once per frame, and only when the value rises.
                progress = (float)readWriteLength / (float)totalLength;
                if( progress > lastProgress)
                {
                    lastProgress = progress;
                    if (progressCb != null)
                    {
                        progressCb(progress);
                    }
                }
                // The loop ends only after every worker has stopped, whether it finished, failed
                // or never started.
                IsMerge = true;
                for (int i = 0; i < ThreadNum; i++)
                {
                    if (threads[i].IsAlive)
                    {
                        IsMerge = false;
                        break;
                    }
                }
                if (IsMerge)
                {
                    break;
                }
                // Yields a frame between polls so that waiting does not block the caller.
                yield return 1;
            }
            byte[] totalBytes = new byte[totalLength];
            int pos = 0;
            for (int i = 0; i < ThreadNum; i++)
            {
                // A short slice reports the summed count and ends the coroutine. bytes stays null,
                // so IsDone never turns true for this download.
                if (httpDownloads[i].GetReadSize() < httpDownloads[i].bytes.Length)
                {
                    if (errorCb != null)
                    {
                        errorCb(typeof(GetHttpDataToMemory_MultiThread).ToString(), url, string.Format("Received {0} of {1} bytes", readWriteLength, totalLength));
                    }
                    yield break;
                }
                // Slices are copied in index order, which matches their start offsets, so pos
                // after slice i equals StartPos of slice i+1.
                Buffer.BlockCopy(httpDownloads[i].bytes, 0, totalBytes, pos, httpDownloads[i].bytes.Length);
                pos += httpDownloads[i].bytes.Length;
            }
            bytes = totalBytes;
            stopWatch.Stop();
            AssetMgr.ABLog(string.Format("\t\t\t下载完成,耗时:{0}豪秒", stopWatch.ElapsedMilliseconds));
        }

        /// <summary>
        /// True only after Work assigned the joined array at its end.
        /// </summary>
        public override bool IsDone()
        {
            return this.bytes != null;
        }
    }
}
