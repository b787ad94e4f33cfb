/*
 * Checks localized strings by opening menu pages under a chosen UI culture and reading the screen.
 * It also checks how the Translate markup extension resolves a key and what it returns when the
 * key is missing or unknown.
 */
using System.Globalization;
using System.Linq;
using fx995.Converters;
using Xunit;
using static Tests.TestApp;

namespace Tests
{
    /// <summary>
    /// AppResources の文字列と、help / about ページ (UI の言語ごと)
    /// </summary>
    public class ResourceTests
    {
        static string OpenFromMenu(string item, string culture)
        {
            var saved = CultureInfo.CurrentUICulture;
            // The culture is set before Start, so the app and its pages are built under it.
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            try
            {
                var p = Start("note", item);
                return p.Screen();
            }
            finally
            {
                // Restoring in finally keeps a failed assertion from leaving the culture changed
                // for later tests.
                CultureInfo.CurrentUICulture = saved;
            }
        }

        [Fact]
        public void HelpAndAboutPagesFollowTheUiCulture()
        {
            var about = OpenFromMenu("About", "en-US");
            Assert.Contains("Version 1.0.0.0", about);
            // The version placeholder in the about text must be replaced.
            Assert.DoesNotContain("{version}", about);
            Assert.Contains("MODE", OpenFromMenu("Help", "en-US"));

            Assert.Contains("1.0.0.0", OpenFromMenu("About", "ja-JP"));
            Assert.Contains("ヘルプ", OpenFromMenu("Help", "ja-JP"));
            Assert.Contains("キーを押したときに振動する", OpenFromMenu("Settings", "ja-JP"));
            // 訳のない言語は英語
            Assert.Contains("Version 1.0.0.0", OpenFromMenu("About", "de-DE"));
        }

        [Fact]
        public void TranslateResolvesKeysAndFallsBack()
        {
            Assert.Equal("Vibrate on key press", new Translate { Key = "Vibrate" }.ProvideValue(null));
            // An unknown key yields "Error2" and a missing key yields "Error1", instead of an
            // exception.
            Assert.Equal("Error2", new Translate { Key = "NoSuchKey" }.ProvideValue(null));
            Assert.Equal("Error1", new Translate().ProvideValue(null));
        }
    }
}
