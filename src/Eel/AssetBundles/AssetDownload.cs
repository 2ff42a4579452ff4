using System.Net;

namespace Eel.AssetBundles
{
    /// <summary>
    /// Asks the asset server about files before they are downloaded. The download threads call
    /// it, so its instance must exist before they start.
    /// </summary>
    public class AssetDownload : SingletonSpawningMonoBehaviour<AssetDownload>
    {
        /// <summary>
        /// The file's size from a HEAD request; throws when the server cannot be asked.
        /// </summary>
        public long GetServerFileLength(string url)
        {
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "HEAD";
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                return response.ContentLength;
            }
        }
    }
}
