// fx995 を起動する例: プラットフォームの代わりにアプリを起動し、引数 (なければ標準入力の各行) を一つずつ入力して、
// そのたびに利用者に見えるものを出力する。
using System;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var platform = new Platform();
            platform.Start();
            platform.Show();

            if (args.Length > 0)
            {
                foreach (var word in args) Run(platform, word);
                return;
            }
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length > 0) Run(platform, line.Trim());
            }
        }

        static void Run(Platform platform, string word)
        {
            Platform.Output.WriteLine("> " + word);
            platform.Input(word);
            platform.Show();
        }
    }
}
