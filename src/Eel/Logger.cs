/*
 * Writes formatted messages to the Unity console at three levels, and wraps text in rich-text
 * colour tags.
 */
namespace Eel
{
    /// <summary>
    /// Formatted log lines to the Unity console.
    /// </summary>
    public static class Logger
    {
        public static void Debug(string format, params object[] args)
        {
            UnityEngine.Debug.Log(Format(format, args));
        }

        public static void Warning(string format, params object[] args)
        {
            UnityEngine.Debug.LogWarning(Format(format, args));
        }

        public static void Error(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(Format(format, args));
        }

        private static string Format(string format, object[] args)
        {
            // With no args, the format string is returned unparsed, so braces in a plain message
            // are safe: Debug("{x}") logs "{x}", while Debug("{0} hp", 5) logs "5 hp".
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }

    /// <summary>
    /// Wraps text in rich-text colour tags.
    /// </summary>
    public static class ColorStr
    {
        /// <summary>
        /// Plain concatenation: a null text yields the tags around an empty string.
        /// </summary>
        public static string Yellow(string text)
        {
            return "<color=yellow>" + text + "</color>";
        }

        public static string Red(string text)
        {
            return "<color=red>" + text + "</color>";
        }
    }
}
