// ISound の実装: 端末のスピーカーの代わりに、クリック音を鳴らしたことと音量を出力する。
using fx995.Common;

namespace Example
{
    public class Sound : ISound
    {
        public void Play(int volume)
        {
            // Nothing is played; the requested volume is printed as passed.
            Platform.Output.WriteLine("sound: click at volume " + volume);
        }
    }
}
