// IAssemblyService の実装: アプリのパッケージ情報の代わりに、fx995 アセンブリの名前とバージョンを返す。
using fx995.Common;

namespace Example
{
    public class AssemblyService : IAssemblyService
    {
        public string GetPackageName()
        {
            // Names the assembly that holds fx995.App, not the example program running it.
            return typeof(fx995.App).Assembly.GetName().Name;
        }

        public string GetVersionName()
        {
            // Gives that same assembly's version, formatted by Version.ToString.
            return typeof(fx995.App).Assembly.GetName().Version.ToString();
        }
    }
}
