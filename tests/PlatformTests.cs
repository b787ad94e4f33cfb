/*
 * Checks the app as the example platform shows it: the LCD and indicator lines, the popup menu on
 * the note panel, the modal pages and their back navigation, and settings kept in both
 * SettingModel and Application.Current.Properties. It also checks the vibrate, sound and toast
 * lines that services write to TestApp.Output. Screen clears Output before printing, so a test
 * that reads key feedback clears Output itself and reads it before calling Screen.
 */
using System.Linq;
using fx995.Models;
using fx995.ViewModels;
using fx995.Views;
using Xamarin.Forms;
using Xunit;
using static Tests.TestApp;

namespace Tests
{
    /// <summary>
    /// example のプラットフォームから起動したアプリの仕事: 画面、メニュー、ページ、設定、キーの反応、エラー
    /// </summary>
    public class PlatformTests
    {
        [Fact]
        public void KeysShowOnTheLcdAndIndicators()
        {
            var screen = Start("Num1", "Add", "Num2", "Equal").Screen();
            // The pattern allows padding spaces before the value and either line ending.
            Assert.Matches(@"LCD: +3\.\r?\n", screen);
            Assert.Contains("indicators: DEG", screen);
        }

        [Fact]
        public void NotePanelOpensAndClosesThePopupMenu()
        {
            var p = Start("note");
            // Menu item names typed as inputs are tapped as controls, which is how the later tests
            // open pages.
            Assert.Contains("menu: Settings | Help | Back side | About | Show all indicators", p.Screen());
            Assert.DoesNotContain("menu:", Input(p, "note").Screen());
            // キーを押してもメニューは閉じる
            Assert.DoesNotContain("menu:", Input(p, "note", "Num1").Screen());
        }

        [Fact]
        public void SettingsOpenWithStoredValuesAndWriteBack()
        {
            var p = Start("note", "Settings");
            Assert.IsType<SettingPage>(p.TopPage);
            var screen = p.Screen();
            Assert.Contains("Vibrate on key press [on]", screen);
            Assert.Contains("Key sound [off]", screen);
            Assert.Contains("Volume [20] (Test)", screen);

            var properties = Application.Current.Properties;
            // Each switch name toggles that switch, and "Volume=50" sets the slider. The three
            // switches that were on become false, while Key sound goes from off to on.
            Input(p, "Vibrate on key press", "Zoom effect on key press", "Use a period as the decimal mark", "Key sound", "Volume=50");
            Assert.False(SettingModel.IsVibrate);
            Assert.False(SettingModel.IsScaleEffect);
            Assert.False(SettingModel.IsDecimalMarkPeriod);
            Assert.True(SettingModel.IsSoundEffect);
            Assert.Equal(50, SettingModel.SoundVolume);
            // The new values are written under these property keys as well as to SettingModel.
            Assert.Equal(false, properties["isVibrate"]);
            Assert.Equal(false, properties["isScaleEffect"]);
            Assert.Equal(false, properties["isDecimalMarkPeriod"]);
            Assert.Equal(true, properties["isSoundEffect"]);
            Assert.Equal(50, properties["soundVolume"]);

            Input(p, "Test");
            // The Test button plays a click at the volume just set.
            Assert.Contains("sound: click at volume 50", Output.ToString());
        }

        [Fact]
        public void SettingsAndTheFirstLaunchAreKeptAfterSleep()
        {
            // SendSleep follows a settings change, so the saved state includes vibrate off and the
            // first launch already done.
            Start("note", "Settings", "Vibrate on key press", "back").App.SendSleep();

            // 次の起動: 新しいプロセスの SettingModel のように、保存された設定を読んでからアプリを作る
            new Application();
            SettingModel.Restore();
            var next = new Example.Platform();
            next.Start();
            // The key list shows instead of the first-launch guide, so the first-launch flag was
            // kept.
            Assert.Contains("note: ► ・ 0 1 2 3 4 5 6 7 8 9 MODE", next.Screen());
            Output.GetStringBuilder().Clear();
            Input(next, "Num1");
            // No output means vibrate off and sound off were both restored.
            Assert.Equal("", Output.ToString());
        }

        [Fact]
        public void PagesOpenAsModalPagesAndBackReturns()
        {
            var p = Start("note", "Help");
            Assert.IsType<HelpPage>(p.TopPage);
            Assert.Contains("INV", p.Screen());
            // Back pops the modal page, so the top page is the main page again.
            Assert.Same(p.App.MainPage, Input(p, "back").TopPage);

            Assert.Contains("Version 1.0.0.0", Input(p, "note", "About").Screen());
            Input(p, "back");

            Assert.Contains("1in = 25.4mm", Input(p, "note", "Back side").Screen());
            Assert.Contains("LCD:", Input(p, "back").Screen());
            // After every back the modal stack is empty again.
            Assert.Empty(p.App.MainPage.Navigation.ModalStack);
        }

        [Fact]
        public void ShowAllIndicatorsLightsEveryIndicatorAndPutsThemBack()
        {
            var p = Start("note", "Show all indicators");
            // Every indicator is lit at once, and tapping the item again leaves only DEG.
            Assert.Equal(12, p.Indicators().Count());
            Assert.Equal(new[] { "DEG" }, Input(p, "note", "Show all indicators").Indicators());
        }

        [Fact]
        public void KeysVibrateAndClickOnlyWhileSwitchedOn()
        {
            Start("Num1");
            // Default settings vibrate for 40 ms and make no sound.
            Assert.Equal("vibrate: 40 ms", Output.ToString().Trim());

            var p = Start("note", "Settings", "Vibrate on key press", "Key sound", "back");
            Output.GetStringBuilder().Clear();
            Input(p, "Num1");
            // With vibrate off and sound on, the click uses the default volume of 20.
            Assert.Equal("sound: click at volume 20", Output.ToString().Trim());

            Input(p, "note", "Settings", "Key sound", "back");
            Output.GetStringBuilder().Clear();
            Input(p, "Num1");
            Assert.Equal("", Output.ToString());
        }

        [Fact]
        public void ErrorPathsShowAToastOrAnErrorMark()
        {
            var p = Start();
            var vm = (MainViewModel)p.App.MainPage.BindingContext;
            // Executing the command with a string instead of a Buttons value shows a toast rather
            // than pressing a key.
            vm.KeyCommand.Execute("Num1");
            Assert.Contains("toast: パラメータがButtonsではない。", Output.ToString());

            Assert.Equal("-E10-", Input(p, "Num1", "Num0", "Num0", "Num0", "Mode", "Num1").Lcd());
        }

        [Fact]
        public void StartClearsTheDisplayAndShowsTheGuideUntilTheNoteIsTapped()
        {
            var started = Start("Num5");
            // SendStart resets the display, so the 5 entered before it is gone.
            started.App.SendStart();
            Assert.Equal("0.", started.Lcd());

            SettingModel.IsFirstLaunch = true;
            var p = new Example.Platform();
            p.Start();
            Assert.Contains("note: Tap here to open the menu and see Help", p.Screen());
            // Starting with the flag set shows the guide and clears the flag during start.
            Assert.False(SettingModel.IsFirstLaunch);

            Assert.Contains("note: ► ・ 0 1 2 3 4 5 6 7 8 9 MODE", Input(p, "note").Screen());
        }
    }
}
