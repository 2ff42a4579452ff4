// Stand-in for the Unity engine's WWW (real HTTP GET/POST and file reads, on a worker task),
// AssetBundle and AssetBundleManifest (plain holders), and UnityEngine.Events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_http = new HttpClient();
        private volatile bool m_done;
        private byte[] m_bytes;
        private string m_error;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    {
                        var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                        if (postData != null) req.Content = new ByteArrayContent(postData);
                        if (headers != null)
                        {
                            foreach (var h in headers) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        using (var resp = await s_http.SendAsync(req))
                        {
                            m_bytes = await resp.Content.ReadAsByteArrayAsync();
                            if (!resp.IsSuccessStatusCode) m_error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        }
                    }
                    else
                    {
                        string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                        m_bytes = File.ReadAllBytes(path);
                    }
                }
                catch (Exception e)
                {
                    m_error = e is FileNotFoundException || e is DirectoryNotFoundException ? "Cannot connect to destination host" : e.Message;
                    if (m_bytes == null) m_bytes = new byte[0];
                }
                finally
                {
                    m_done = true;
                }
            });
        }

        public string url { get; }
        public bool isDone => m_done;
        public override bool keepWaiting => !m_done;
        public float progress => m_done ? 1f : 0f;
        public string error => m_done ? m_error : null;
        public byte[] bytes => m_done ? m_bytes : new byte[0];
        public string text => m_done && m_bytes != null ? System.Text.Encoding.UTF8.GetString(m_bytes) : "";

        /// <summary>A texture sized from the image header; null when the data is no image.</summary>
        public Texture2D texture
        {
            get
            {
                if (!m_done || m_error != null) return null;
                var tex = new Texture2D(2, 2);
                return tex.LoadSize(m_bytes) ? tex : null;
            }
        }

        public AudioClip GetAudioClip() => GetAudioClip(true, false, AudioType.UNKNOWN);
        public AudioClip GetAudioClip(bool threeD) => GetAudioClip(threeD, false, AudioType.UNKNOWN);
        public AudioClip GetAudioClip(bool threeD, bool stream) => GetAudioClip(threeD, stream, AudioType.UNKNOWN);

        /// <summary>
        /// The threeD, stream and audioType arguments are ignored, and the bytes always go through
        /// AudioClip.FromMpeg. Unity uses the requested audio type, or guesses it from the URL.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            if (!m_done || m_error != null) return null;
            var clip = AudioClip.FromMpeg(m_bytes);
            if (clip != null) clip.name = System.IO.Path.GetFileNameWithoutExtension(url);
            return clip;
        }

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
    }

    public class AssetBundleManifest : Object
    {
        /// <summary>
        /// Both queries always return empty arrays. Unity's manifest lists the bundles it was built
        /// with and their dependencies.
        /// </summary>
        public string[] GetAllAssetBundles() => new string[0];
        public string[] GetAllDependencies(string assetBundleName) => new string[0];
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal int Count;
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_calls.Add(call); Count = m_calls.Count; }
        public void RemoveListener(UnityAction call) { m_calls.Remove(call); Count = m_calls.Count; }
        public void RemoveAllListeners() { m_calls.Clear(); Count = 0; }
        /// <summary>
        /// Only listeners added through AddListener are called, over a copy, so a listener may add
        /// or remove listeners during the call. Unity also calls the persistent listeners set in
        /// the inspector.
        /// </summary>
        public void Invoke()
        {
            foreach (var c in m_calls.ToArray()) c();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_calls.Add(call); Count = m_calls.Count; }
        public void RemoveListener(UnityAction<T0> call) { m_calls.Remove(call); Count = m_calls.Count; }
        public void RemoveAllListeners() { m_calls.Clear(); Count = 0; }
        public void Invoke(T0 arg0)
        {
            foreach (var c in m_calls.ToArray()) c(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        private readonly List<UnityAction<T0, T1>> m_calls = new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> call) { m_calls.Add(call); Count = m_calls.Count; }
        public void RemoveListener(UnityAction<T0, T1> call) { m_calls.Remove(call); Count = m_calls.Count; }
        public void RemoveAllListeners() { m_calls.Clear(); Count = 0; }
        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (var c in m_calls.ToArray()) c(arg0, arg1);
        }
    }
}
