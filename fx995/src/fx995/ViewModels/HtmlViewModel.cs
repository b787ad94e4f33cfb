/*
 * Loads a localized HTML page embedded in the assembly and puts the app version in place of the
 * {version} placeholder. It exposes the page, together with a platform base URL, as a web view
 * source. Both strings are read once in the constructor, and each HtmlSource read wraps them in a
 * new source object.
 */
using fx995.Common;
using System;
using System.Reflection;
using Xamarin.Forms;

namespace fx995.ViewModels
{
    public class HtmlViewModel
    {
        string _source;
        string _baseUrl;

        public HtmlViewModel(string filePath)
        {
            _filePath = filePath;
            SetFile();
            SetBaseUrl();
        }

        string _filePath;
        private void SetFile()
        {
            var version = DependencyService.Get<IAssemblyService>().GetVersionName();

            var assembly = this.GetType().GetTypeInfo().Assembly;
            var stream = assembly.GetManifestResourceStream(GetFileName());
            using (var reader = new System.IO.StreamReader(stream))
            {
                _source = reader.ReadToEnd();
            }
            stream.Dispose();

            _source = _source.Replace("{version}", version);
        }

        private void SetBaseUrl()
        {
            _baseUrl = DependencyService.Get<IBaseUrl>().Get();
        }

        public Xamarin.Forms.HtmlWebViewSource HtmlSource
        {
            get
            {
                return new HtmlWebViewSource()
                {
                    Html = _source,
                    BaseUrl = _baseUrl
                };
            }
        }

        private string GetFileName()
        {
            var cul = "en";
            // Only the language part of the UI culture is used, so "ja-JP" gives "ja" and
            // "fx995.Htmls.about_<CUL>.html" becomes "fx995.Htmls.about_ja.html"; any other
            // language, such as "de", falls back to "en".
            var lang = System.Globalization.CultureInfo.CurrentUICulture.Name.Split('-')[0];
            if (lang == "ja" || lang == "fr" || lang == "es" || lang == "pt")
                cul = lang;
            return _filePath.Replace("<CUL>", cul);
        }
    }
}
