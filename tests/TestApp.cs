/*
 * Starts the app on the example platform in a known state and sends inputs as taps on its
 * controls. It reads the LCD text and captures screen and service output through a shared
 * StringWriter.
 */
using System.IO;
using Example;
using fx995.Models;
using Xamarin.Forms;

namespace Tests
{
    /// <summary>
    /// example のプラットフォームでアプリを起動し、入力を本物のコントロールへのタップとして送る
    /// </summary>
    public static class TestApp
    {
        /// <summary>サービスの出力 (vibrate, sound, toast)</summary>
        public static StringWriter Output;

        /// <summary>既知の状態から起動する: 設定は既定値 (保存先は空の一時フォルダー、アプリを作る前に読む)、エンジンは ON で初期化、出力は空</summary>
        public static Platform Start(params string[] inputs)
        {
            // A new random temp folder means no settings saved by an earlier test are read.
            Application.PropertiesFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            new Application();
            SettingModel.Restore();
            var platform = new Platform();
            // Output is shared and replaced on each Start, so tests read the one from their latest
            // Start.
            Platform.Output = Output = new StringWriter();
            platform.Start();
            platform.Input("On");
            // Output from switching on is discarded, so tests see only the feedback from their own
            // inputs.
            Output.GetStringBuilder().Clear();
            return Input(platform, inputs);
        }

        public static Platform Input(Platform platform, params string[] inputs)
        {
            foreach (var input in inputs)
            {
                platform.Input(input);
            }
            return platform;
        }

        /// <summary>LCD に見える文字 (括弧の深さ、仮数部、指数部)</summary>
        public static string Lcd(this Platform platform)
        {
            return platform.LcdText().Trim();
        }

        /// <summary>Show() が出す画面の文字</summary>
        public static string Screen(this Platform platform)
        {
            // Clearing first also drops any key feedback not yet read.
            Output.GetStringBuilder().Clear();
            platform.Show();
            return Output.ToString();
        }
    }
}
