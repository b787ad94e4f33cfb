/*
 * Contract for showing a short text message as a toast.
 */
namespace fx995.Common
{
    public interface IToast
    {
        void Show(string message);
    }
}
