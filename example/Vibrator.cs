// IVibrator の実装: 端末のバイブレーターの代わりに、振動の長さを出力する。
using fx995.Common;

namespace Example
{
    public class Vibrator : IVibrator
    {
        public void Vibrate(long milliseconds)
        {
            // Nothing vibrates; the requested duration is printed in milliseconds as passed.
            Platform.Output.WriteLine("vibrate: " + milliseconds + " ms");
        }
    }
}
