// fx995 を起動する例: プラットフォームの代わりにアプリを起動し、引数 (なければ標準入力の各行) を一つずつ入力して、
// そのたびに利用者に見えるものを出力する。終わるとアプリを休止させる。
using System;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var platform = new Platform();
            platform.Start();
            // Printing before any input shows the screen as it was just after start.
            platform.Show();

            if (args.Length > 0)
            {
                // Each argument is one input word; without arguments, each non-blank line of
                // standard input, trimmed, is one word.
                foreach (var word in args) Run(platform, word);
            }
            else
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (line.Trim().Length > 0) Run(platform, line.Trim());
                }
            }
            // 入力が終わったら、利用者がアプリを離れたときのようにアプリを休止させる (設定が保存される)
            platform.Sleep();
        }

        static void Run(Platform platform, string word)
        {
            // The word is echoed before its output, so each block reads as the input followed by
            // the screen it produced.
            Platform.Output.WriteLine("> " + word);
            platform.Input(word);
            platform.Show();
        }
    }
}
