namespace Eel
{
    /// <summary>
    /// 路径相关
    /// </summary>
    public class Path
    {

        /// <summary>
        /// 适用于Unity的跨平台流媒体资源路径。
        /// </summary>
        public static string StreamingAssetsPath => UnityEngine.Application.streamingAssetsPath;

    }
}
