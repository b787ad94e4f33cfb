/*
 * Contract for vibrating the device for a given number of milliseconds.
 */
namespace fx995.Common
{
    public interface IVibrator
    {
        void Vibrate(long milliseconds);
    }
}
