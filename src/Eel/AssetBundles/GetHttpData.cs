using System.Collections;

namespace Eel.AssetBundles
{
    /// <summary>
    /// One download: the caller runs Work as a coroutine and polls IsDone; the data ends in bytes
    /// (or in a file, for the downloaders that save one).
    /// </summary>
    public abstract class GetHttpData
    {
        public string url;
        public byte[] bytes;

        public abstract IEnumerator Work();

        public abstract bool IsDone();
    }
}
