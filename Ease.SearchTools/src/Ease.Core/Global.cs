using System.Configuration;

namespace Ease.Core
{
    public static class Global
    {
        /// <summary>
        /// Up to length characters from the 0-based start; empty past the end. Mid("Qty*Price",
        /// 3, 1) gives "*".
        /// </summary>
        public static string Mid(string s, int start, int length)
        {
            if (start >= s.Length)
                return string.Empty;
            return s.Substring(start, System.Math.Min(length, s.Length - start));
        }
    }

    public static class Utility
    {
        public static class ConfigUtility
        {
            /// <summary>
            /// The application setting of key, or an empty string when there is none.
            /// </summary>
            public static string GetAppSettings(string key)
            {
                return ConfigurationManager.AppSettings[key] ?? string.Empty;
            }
        }
    }
}
