// Stand-in for EasyStorage's settings (EasyStorage is not served as a package): it keeps the
// languages the game says it supports, which is all that the game calls.
namespace EasyStorage
{
    public enum Language
    {
        English,
        Spanish
    }

    public static class EasyStorageSettings
    {
        static Language[] supportedLanguages;

        public static void SetSupportedLanguages(params Language[] languages)
        {
            supportedLanguages = languages;
        }
    }
}
