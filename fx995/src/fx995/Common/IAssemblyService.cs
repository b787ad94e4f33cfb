/*
 * Exposes the app's package name and version name to shared code.
 */
namespace fx995.Common
{
    public interface IAssemblyService
    {
        string GetPackageName();
        string GetVersionName();
    }
}
