// IToast の実装: スマートフォンのトースト表示の代わりに、メッセージを出力する。
using fx995.Common;

namespace Example
{
    public class Toast : IToast
    {
        public void Show(string message)
        {
            // Each message becomes one output line, with no display time.
            Platform.Output.WriteLine("toast: " + message);
        }
    }
}
