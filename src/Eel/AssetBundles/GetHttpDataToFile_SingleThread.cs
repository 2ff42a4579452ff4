/*
 * Downloads one URL into a file at savePath on a background thread and signals success through
 * IsDone. Work runs as a coroutine that reports the bundle name, yields once, then starts a
 * worker. The worker prepares the file, asks AssetDownload for the server length, streams the
 * response into the file in 1024-byte chunks and reports progress. The worker polls isThreadStop
 * between chunks and sets isDone only when the written count matches the server length. Size,
 * progress and error callbacks run on the worker thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Threading;
/// <summary>
/// 断点下载,单线程下载(多线程下载，没必要开启线程执行。使用单线程，效率比较高)
/// </summary>
namespace Eel.AssetBundles
{
    public class GetHttpDataToFile_SingleThread : GetHttpData
    {
        Thread thread;
        private const int ReadWriteTimeOut = 2000;//超时等待  
        private const int TimeOutWait = 5000;//超时等待  
        /// <summary>
        /// Work sets this to false. Setting it to true from outside makes the worker leave the read
        /// loop at its next chunk and close the file, with no error report and isDone left false.
        /// </summary>
        public bool isThreadStop = true;//线程开启关闭
        private ThreadPriority threadPriority = ThreadPriority.Normal;//线程优先级别		
        private string savePath = "";
        private string assetBundleName;
        private Action<string> manifestNameCb;
        private Action<long> manifestSizeCb;
        private Action<float> progressCb;
        private Action<string, string, string> errorCb;
        /// <summary>
        /// Written by the worker thread and read by IsDone; it stays false after any failure or
        /// stop.
        /// </summary>
        private bool isDone = false;
        public GetHttpDataToFile_SingleThread(string url, string savePath, string assetBundleName,
            Action<string> manifestNameCb, Action<long> manifestSizeCb, Action<float> progressCb, Action<string, string, string> errorCb)
        {
            this.url = url;
            this.savePath = savePath;
            this.assetBundleName = assetBundleName;
            this.manifestNameCb = manifestNameCb;
            this.manifestSizeCb = manifestSizeCb;
            this.progressCb = progressCb;
            this.errorCb = errorCb;
        }
        /// <summary>
        /// The coroutine ends as soon as the thread starts, so callers must poll IsDone.
        /// </summary>
        public override IEnumerator Work()
        {
            AssetMgr.ABLog(string.Format("\t\t下载服务器的 {0}",url));
            if (manifestNameCb != null)
            {
                manifestNameCb(assetBundleName);
            }
            Stopwatch stopWatch = new Stopwatch();
            float lastProgress = 0;
            float progress = 0;
            isThreadStop = false;
            yield return 1;
            //开启线程
            thread = new Thread(delegate()
            {
                stopWatch.Start();//开始计时
                // Everything before the last '/' is taken as the directory, so "a/b/c.ab" gives
                // "a/b". A savePath without '/' makes Substring throw.
                string dir = savePath.Substring(0, savePath.LastIndexOf('/'));
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // Because any earlier file is deleted first, the length read below is 0 and the
                // range request starts at byte 0.
                if (File.Exists(savePath))
                {
                    File.Delete(savePath);
                }
                FileStream writer = new FileStream(savePath, FileMode.OpenOrCreate, FileAccess.Write);//打开本地已下载的文件
                long readWriteLength = writer.Length;//已下载文件的大小
                long totalLength = 0;
                //获取服务器端的文件实际大小
                try
                {
                    // On failure, errorCb is called and the file is closed before the worker
                    // returns.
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
                    writer.Close();
                    return;
                }
                AssetMgr.ABLog(string.Format("\t\t\t\t文件:{0} 已下载{1}，剩余{2}", savePath, readWriteLength, totalLength-readWriteLength));
                // A server length of zero or less skips the request, and the else branch marks an
                // empty file as complete.
                if (readWriteLength < totalLength)
                {
                    writer.Seek(readWriteLength, SeekOrigin.Begin);//文件定位到本地已下载的文件的末尾
                    HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;//创建HttpWebRequest对象
                    request.ReadWriteTimeout = ReadWriteTimeOut;//请求写入数据流超时 
                    request.Timeout = TimeOutWait;//请求超时时间 
                    // Asks for the resource from this offset to its end; an offset of 0 requests
                    // the whole file.
                    request.AddRange((int)readWriteLength); //断点续传
                    Stream netStream = null;
                    try
                    {
                        netStream = request.GetResponse().GetResponseStream();
                        byte[] buffer = new byte[1024];//缓存文件流
                        int responseLength = netStream.Read(buffer, 0, buffer.Length);
                        while (responseLength > 0)
                        {
                            if (isThreadStop)
                            {
                                break;
                            }
                            writer.Write(buffer, 0, responseLength);//往文件中写入数据
                            //累计写入数据-每次写入1024字节
                            readWriteLength += responseLength;
                            // Example: after 3 chunks of a 10240-byte file, progress is 3072/10240
                            // = 0.3. The callback fires only when this value rises.
                            progress = (float)readWriteLength / (float)totalLength;
                            if (progress > lastProgress)
                            {
                                lastProgress = progress;
                                if (progressCb != null)
                                {
                                    progressCb(progress);
                                }
                            }
                            responseLength = netStream.Read(buffer, 0, buffer.Length);
                        }
                        // A stream that ends early without a stop request becomes an exception, so
                        // the catch reports it; a stop is never reported.
                        if (!isThreadStop && readWriteLength < totalLength)
                        {
                            throw new EndOfStreamException(string.Format("Received {0} of {1} bytes", readWriteLength, totalLength));
                        }
                    }
                    catch (Exception e)
                    {
                        if (errorCb != null)
                        {
                            errorCb("AssetDownload.HttpSingleThreadDownLoad", url, e.Message);
                        }
                        writer.Close();
                        return;
                    }
                    finally
                    {
                        // This runs after success, failure and stop alike.
                        if (netStream != null)
                        {
                            netStream.Close();
                            netStream.Dispose();
                        }
                    }
                }
                else
                {
                    progress = 1;
                }
                stopWatch.Stop();
                AssetMgr.ABLog(string.Format("\t\t\t下载完成,耗时:{0}豪秒", stopWatch.ElapsedMilliseconds));
                writer.Close();
                writer.Dispose();
                // Equal counts give exactly 1 as a float. So isDone is set only when the bytes
                // written match the server length, or when the else branch forced progress to 1.
                if (progress == 1)
                {
                    this.isDone = true;
                    return;
                }
            });
            //设置为后台线程
            thread.IsBackground = true;
            //设置线程优先级
            thread.Priority = threadPriority;
            //开始线程
            thread.Start();
        }
        public override bool IsDone()
        {
            return this.isDone;
        }
    }
}
