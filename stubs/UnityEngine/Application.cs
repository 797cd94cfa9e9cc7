// Stand-in for the game engine's Application (UnityEngine): an Android device that prints what it
// would do for OpenURL and Quit.
using System.Globalization;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static int targetFrameRate { get; set; } = -1;

        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "de": return SystemLanguage.German;
                    case "fr": return SystemLanguage.French;
                    case "it": return SystemLanguage.Italian;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        public static void OpenURL(string purl) { System.Console.WriteLine("[url] " + purl); }

        public static void Quit() { System.Console.WriteLine("[quit]"); }
    }
}
