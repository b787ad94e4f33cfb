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
using Xamarin.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// アプリが代役の Xamarin.Forms の上で組み上がり、XAML が読まれ、バインディングがつながる
    /// </summary>
    public class AppTests
    {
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
            Assert.Equal(System.Enum.GetValues(typeof(Buttons)).Cast<object>().OrderBy(b => b), keys.Select(k => k.CommandParameter).OrderBy(b => b));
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
            Assert.Equal(17, labels[1].FontSize);
            Assert.All(labels.Skip(2), l => Assert.Equal(17, l.FontSize));
            Assert.Equal("5" + System.Environment.NewLine + "9", backside.FindByName<Label>("FractionLabel").FormattedText.ToString());
            Assert.Equal(22, labels[0].FontSize);

            // SettingPage: スライダーとボタンの IsEnabled がスイッチ (x:Reference) に従う
            var setting = new SettingPage();
            var soundSwitch = setting.FindByName<Switch>("soundSwitch");
            var slider = Platform.Descendants(setting).OfType<Slider>().Single();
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
            vm.XRegisterValue = value;
            Assert.Same(value, platform.Lcd.Text);

            platform.Input("Inverse");
            Assert.Contains("INV", platform.Indicators());
            platform.Input("Num1");
            Assert.DoesNotContain("INV", platform.Indicators());
        }

        [Fact]
        public void KeyModelDictionaryBuildsWithoutDuplicateKeys()
        {
            var dic = new KeyModelGenerator().CreateOperationDictionary();

            Assert.Equal(Keys.Truncate, dic[OperationDictionary.CreateKey2(Buttons.Num0, ModeBaseNumbers.Decimal, isAfterInverse: true)]);
            Assert.Equal(Keys.NumA, dic[OperationDictionary.CreateKey2(Buttons.Fraction, ModeBaseNumbers.Hexadecimal)]);
            Assert.Equal(Keys.And, dic[OperationDictionary.CreateKey2(Buttons.SquareRoot, ModeBaseNumbers.Binary)]);
            Assert.Equal(Keys.DataInsert, dic[OperationDictionary.CreateKey2(Buttons.MemoryPlus, ModeBaseNumbers.Decimal, isInSD: true)]);
            Assert.Equal(Keys.MemoryPlus, dic[OperationDictionary.CreateKey2(Buttons.MemoryPlus, ModeBaseNumbers.Decimal)]);
            Assert.Equal(Keys.PercentAdd, dic[OperationDictionary.CreateKey2(Buttons.Add, ModeBaseNumbers.Decimal, isAfterPercent: true)]);
            // 2 は 2進数では入力できない
            Assert.False(dic.ContainsKey(OperationDictionary.CreateKey2(Buttons.Num2, ModeBaseNumbers.Binary)));
        }
    }
}
