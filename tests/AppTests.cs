/*
 * Exercises the app on the test Xamarin.Forms platform. Each UI test first calls TestApp.Start,
 * whose returned platform object gives the tests the App, the LCD, key input by name and the
 * indicator list. Controls are found by walking Platform.Descendants or by FindByName, so the
 * assertions only pass if the XAML was loaded and its bindings and references were wired.
 * RecordingCanvas turns draw calls into strings and text positions, so that drawings can be
 * compared. The last test builds the key-to-operation dictionary on its own, without any UI.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Enums;
using Core.Numbers;
using Example;
using fx995.Enums;
using fx995.Models;
using fx995.NControls;
using fx995.NControls.Functions;
using fx995.NControls.Menus;
using fx995.NControls.Notes;
using fx995.NControls.Numbers;
using fx995.ViewModels;
using fx995.Views;
using NGraphics;
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// アプリが代役の Xamarin.Forms の上で組み上がり、XAML が読まれ、バインディングがつながる
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// Assert.Single fails on zero or on more than one, so each panel type must appear exactly
        /// once in the page tree.
        /// </summary>
        [Fact]
        public void AppBuildsDevPageWithItsPanelsAndKeys()
        {
            var platform = TestApp.Start();
            var page = (DevPage)platform.App.MainPage;
            var all = Platform.Descendants(page).ToList();

            Assert.Single(all.OfType<LcdPanel>());
            Assert.Single(all.OfType<NotePanel>());
            Assert.Single(all.OfType<FunctionPanel>());
            Assert.Single(all.OfType<NumberPanel>());
            Assert.Single(all.OfType<Menu>());
            Assert.IsType<MainViewModel>(page.BindingContext);

            // Buttons の各キーが一つずつあり、どれも KeyCommand につながっている
            var keys = all.OfType<AbstractButtonBase>().Where(b => b.CommandParameter != null).ToList();
            // Compares every value of Buttons with the CommandParameter of every key, both sorted.
            // A missing key, an extra key or two keys for one button all make the sequences
            // differ. Buttons whose parameter is null are left out of the comparison.
            Assert.Equal(System.Enum.GetValues(typeof(Buttons)).Cast<object>().OrderBy(b => b), keys.Select(k => k.CommandParameter).OrderBy(b => b));
            // Assert.Same requires the one KeyCommand instance of the page's view model, so a key
            // bound to any other command object fails.
            Assert.All(keys, k => Assert.Same(((MainViewModel)page.BindingContext).KeyCommand, k.Command));
        }

        [Fact]
        public void XamlPagesLoadWithNamedElementsBindingsAndReferences()
        {
            TestApp.Start();

            // LCD: x:Name の Digit がフィールドに入っていなければ、コンストラクターの Clear() が失敗する
            var lcd = new LCD();
            Assert.True(lcd.FindByName<Grid>("Body").IsVisible);

            // BacksidePage: {x:Reference} と {Binding Path=FontSize}、名前付きのフォントサイズ、{x:Static}
            var backside = new BacksidePage();
            var labels = Platform.Descendants(backside).OfType<Label>().ToList();
            // The indices follow the order in which Platform.Descendants returns the labels. Label
            // 1 and every label from index 2 on take 17 through the binding, while label 0 keeps
            // 22.
            Assert.Equal(17, labels[1].FontSize);
            Assert.All(labels.Skip(2), l => Assert.Equal(17, l.FontSize));
            // The fraction label's formatted text is two lines, 5 over 9, joined with the
            // environment's newline.
            Assert.Equal("5" + System.Environment.NewLine + "9", backside.FindByName<Label>("FractionLabel").FormattedText.ToString());
            Assert.Equal(22, labels[0].FontSize);

            // SettingPage: スライダーとボタンの IsEnabled がスイッチ (x:Reference) に従う
            var setting = new SettingPage();
            var soundSwitch = setting.FindByName<Switch>("soundSwitch");
            var slider = Platform.Descendants(setting).OfType<Slider>().Single();
            // The switch starts off, so the slider starts disabled. Toggling it must enable both
            // the slider and the single button through the reference binding.
            Assert.False(slider.IsEnabled);
            soundSwitch.IsToggled = true;
            Assert.True(slider.IsEnabled);
            Assert.True(Platform.Descendants(setting).OfType<Button>().Single().IsEnabled);
        }

        [Fact]
        public void ViewModelChangesReachTheBoundControls()
        {
            var platform = TestApp.Start();
            var vm = (MainViewModel)platform.App.MainPage.BindingContext;

            var value = new DecimalValue { Value = 7 };
            // The LCD's Text must receive the same instance that was set on the view model, not a
            // copy or a formatted string.
            vm.XRegisterValue = value;
            Assert.Same(value, platform.Lcd.Text);

            // INV shows only until the next key, so typing Num1 after it removes it from the
            // indicators.
            platform.Input("Inverse");
            Assert.Contains("INV", platform.Indicators());
            platform.Input("Num1");
            Assert.DoesNotContain("INV", platform.Indicators());
        }

        [Fact]
        public void LcdShowsTheLastOfValuesBoundInQuickSuccession()
        {
            TestApp.Start();
            var seven = new DecimalValue { Value = 7 };
            var one = new KeyValue();
            one.AddKey(Keys.Num1);
            var twelve = new KeyValue();
            twelve.AddKeys(new[] { Keys.Num1, Keys.Num2 });

            // 計算結果の直後に数字を打つと、結果の遅れた表示が打った数字を上書きしない
            Assert.Equal(Shown(new LCD(), LCD.TextProperty, twelve), Shown(new LCD(), LCD.TextProperty, seven, twelve));
            // LcdPanel gets three values in a row: the result 7, a one-key entry, and then the
            // entry 12.
            Assert.Equal(Shown(new LcdPanel(), LcdPanel.TextProperty, twelve), Shown(new LcdPanel(), LcdPanel.TextProperty, seven, one, twelve));
        }

        /// <summary>値を UI スレッドで続けて設定し、遅れた処理が終わってから桁が描くものを返す</summary>
        static string Shown(View lcd, BindableProperty text, params IValue[] values)
        {
            // All values are set within a single Run call, so each later SetValue arrives while
            // the updates delayed by the earlier ones are still pending.
            new UiThread().Run(() =>
            {
                foreach (var value in values)
                    lcd.SetValue(text, value);
            });
            var canvas = new RecordingCanvas();
            // Every Digit draws into one shared canvas with the same 29 by 46 frame. The joined
            // string lists, in drawing order, the path operation counts and a 'period' entry for
            // each ellipse.
            foreach (var digit in Platform.Descendants(lcd).OfType<Digit>())
                digit.Draw(canvas, new Rect(0, 0, 29, 46));
            return string.Join(" ", canvas.Calls);
        }

        [Fact]
        public void CenteredKeyLabelWiderThanItsKeySpillsToBothSides()
        {
            TestApp.Start();
            // TextWidth 1000 makes the measured label far wider than the 60-wide key. If the label
            // is centred, its left edge lands near (60 - 1000) / 2 = -470, so Left < -400 shows
            // that it spills past the left side as well as the right.
            var canvas = new RecordingCanvas { TextWidth = 1000 };
            new Sin().Draw(canvas, new Rect(0, 0, 60, 50));
            Assert.Contains(canvas.Texts, t => t.Text == "sin" && t.Left < -400);
        }

        /// <summary>描かれたものを記録するだけのキャンバス (描画はプラットフォームの仕事)</summary>
        class RecordingCanvas : ICanvas
        {
            /// <summary>
            /// Holds one entry per path ('path' plus its operation count) and one per ellipse
            /// ('period'). Rectangles leave no entry, so they never affect a comparison.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Stores each drawn text with the left edge of the frame it was given.
            /// </summary>
            public readonly List<(string Text, double Left)> Texts = new List<(string Text, double Left)>();
            /// <summary>
            /// This width is returned both by MeasureText and as the drawn width from DrawTextEx.
            /// </summary>
            public double TextWidth = 10;

            public TextMetrics MeasureText(string text, Font font)
            {
                // An ascent of 8 plus a descent of 2 gives a line height of 10 through
                // TextMetrics.Size.
                return new TextMetrics { Width = TextWidth, Ascent = 8, Descent = 2 };
            }

            public double DrawTextEx(string text, Rect frame, Font font, NGraphics.TextAlignment alignment, TextVerticalAlignment verticalAlignment, Pen pen, Brush brush)
            {
                Texts.Add((text, frame.X));
                return TextWidth;
            }

            public void DrawPath(IEnumerable<PathOp> ops, Pen pen, Brush brush)
            {
                Calls.Add("path " + ops.Count());
            }

            public void DrawRectangle(Rect frame, Pen pen, Brush brush)
            {
            }

            public void DrawEllipse(Rect frame, Pen pen, Brush brush)
            {
                Calls.Add("period");
            }
        }

        [Fact]
        public void KeyModelDictionaryBuildsWithoutDuplicateKeys()
        {
            // CreateKey2 combines a button, the number base and optional flags into one key. A
            // single button can therefore map to different logical keys: MemoryPlus gives
            // DataInsert in SD and MemoryPlus otherwise.
            var dic = new KeyModelGenerator().CreateOperationDictionary();

            // Num0 after INV in decimal gives Truncate. In hexadecimal, Fraction enters the digit
            // A; in binary, SquareRoot is And.
            Assert.Equal(Keys.Truncate, dic[OperationDictionary.CreateKey2(Buttons.Num0, ModeBaseNumbers.Decimal, isAfterInverse: true)]);
            Assert.Equal(Keys.NumA, dic[OperationDictionary.CreateKey2(Buttons.Fraction, ModeBaseNumbers.Hexadecimal)]);
            Assert.Equal(Keys.And, dic[OperationDictionary.CreateKey2(Buttons.SquareRoot, ModeBaseNumbers.Binary)]);
            Assert.Equal(Keys.DataInsert, dic[OperationDictionary.CreateKey2(Buttons.MemoryPlus, ModeBaseNumbers.Decimal, isInSD: true)]);
            Assert.Equal(Keys.MemoryPlus, dic[OperationDictionary.CreateKey2(Buttons.MemoryPlus, ModeBaseNumbers.Decimal)]);
            // After a percent, the Add button gives PercentAdd.
            Assert.Equal(Keys.PercentAdd, dic[OperationDictionary.CreateKey2(Buttons.Add, ModeBaseNumbers.Decimal, isAfterPercent: true)]);
            // 2 は 2進数では入力できない
            Assert.False(dic.ContainsKey(OperationDictionary.CreateKey2(Buttons.Num2, ModeBaseNumbers.Binary)));
        }
    }
}
