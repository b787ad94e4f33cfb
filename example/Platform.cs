// スマートフォンのプラットフォームの代わりをする部分: サービスを登録し、アプリを起動して画面の大きさを割り当て、
// 入力を本物のコントロールへのタップに変え、利用者に見えるもの (LCD、表示器、メニュー、開いたページ) を文字で出す。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using fx995;
using fx995.Converters;
using fx995.Enums;
using fx995.NControls;
using fx995.NControls.Menus;
using fx995.NControls.Notes;
using fx995.Utils;
using NControl.Abstractions;
using Xamarin.Forms;

namespace Example
{
    /// <summary>
    /// Every public method that touches the app runs its work through one UiThread. Whatever an
    /// input sets off, async continuations included, is therefore finished before the method
    /// returns, so Show reads a settled screen.
    /// </summary>
    public class Platform
    {
        /// <summary>サービスと画面の出力先</summary>
        public static TextWriter Output = Console.Out;

        public App App { get; private set; }

        readonly UiThread _ui = new UiThread();
        /// <summary>
        /// Starts as null, which no joined note equals, so the first Show always prints the note.
        /// </summary>
        string _lastNote;

        /// <summary>サービスを登録し、アプリを起動して、スマートフォンの大きさで画面を割り当てる</summary>
        public void Start(double width = 360, double height = 640)
        {
            DependencyService.Register<Toast>();
            DependencyService.Register<Sound>();
            DependencyService.Register<Vibrator>();
            DependencyService.Register<AssemblyService>();
            DependencyService.Register<BaseUrl>();

            // Inside Run, UiThread is the synchronization context, so continuations the app posts
            // during start-up finish before Start returns.
            _ui.Run(() =>
            {
                App = new App();
                App.SendStart();
                App.MainPage.Layout(new Rectangle(0, 0, width, height));
            });
        }

        /// <summary>利用者がアプリを離れた: アプリを休止させる</summary>
        public void Sleep()
        {
            _ui.Run(() => App.SendSleep());
        }

        public Page TopPage
        {
            // Input and Show both branch on whether this differs from the main page, that is,
            // whether any page is on the modal stack.
            get { return App.MainPage.Navigation.ModalStack.LastOrDefault() ?? App.MainPage; }
        }

        public LcdPanel Lcd
        {
            get { return Descendants(App.MainPage).OfType<LcdPanel>().First(); }
        }

        /// <summary>一つの入力: キー (Buttons の名前)、note、メニュー項目の文字かリソース名、back、設定ページの行</summary>
        public void Input(string word)
        {
            _ui.Run(() => InputOnUiThread(word));
        }

        void InputOnUiThread(string word)
        {
            // Handled first, so "back" pops the top modal page whichever page is shown; the
            // surrounding Run drains the pop's continuations.
            if (word == "back")
            {
                App.MainPage.Navigation.PopModalAsync();
                return;
            }
            if (TopPage != App.MainPage)
            {
                InputOnPage(word);
                return;
            }

            Buttons button;
            NControlView target = null;
            // Ties go by this order: a Buttons name, then "note", then the text of a visible menu
            // item, which must form exactly one line or Single throws. Enum.TryParse is
            // case-sensitive here and also accepts digits, so "2" taps the button whose
            // CommandParameter is the Buttons value 2.
            if (Enum.TryParse(word, out button))
                target = Descendants(App.MainPage).OfType<AbstractButtonBase>().FirstOrDefault(b => Equals(b.CommandParameter, button));
            else if (word == "note")
                target = Descendants(App.MainPage).OfType<NotePanel>().First();
            else
                target = Visible(App.MainPage).OfType<MenuItem>().FirstOrDefault(m => Matches(Lines(m).Single().Trim(), word));

            // When nothing matches, only a message is written, for example for a menu item's text
            // while the menu is hidden.
            if (target == null)
            {
                Output.WriteLine("unknown input: " + word);
                return;
            }
            Tap(target);
        }

        /// <summary>画面の文字が入力のままか、入力をリソース名として訳したものか (どの言語でも Settings などで選べる)</summary>
        static bool Matches(string text, string word)
        {
            return text == word || text == (string)new Translate { Key = word }.ProvideValue(null);
        }

        /// <summary>指で触れて離す</summary>
        static void Tap(NControlView view)
        {
            // Begin and end share one point inside the view, so the control sees a touch that
            // starts and ends on it.
            var points = new[] { new NGraphics.Point(1, 1) };
            view.TouchesBegan(points);
            view.TouchesEnded(points);
        }

        /// <summary>設定ページ: 行の文字でスイッチを切り替え、"文字=数" でスライダーを動かし、ボタンの文字で押す</summary>
        void InputOnPage(string word)
        {
            // The row is found by the text before the first '='. For example, "X=0.5" sets the
            // slider in the row labelled X to 0.5, parsed with the current culture. With more than
            // one '=', no slider is set, and the row's switch, if any, is toggled instead.
            var parts = word.Split('=');
            var row = Visible(TopPage).OfType<StackLayout>()
                .FirstOrDefault(s => s.Children.OfType<Label>().Any(l => Matches(l.Text, parts[0])));
            // A button matches the whole word and wins over rows, so when a button and a row label
            // share the same text, the button is pressed.
            var button = Visible(TopPage).OfType<Button>().FirstOrDefault(b => Matches(b.Text, word));
            if (button != null)
                button.SendClicked();
            else if (row != null && parts.Length == 2)
                row.Children.OfType<Slider>().First().Value = double.Parse(parts[1]);
            else if (row != null && row.Children.OfType<Switch>().Any())
                row.Children.OfType<Switch>().First().IsToggled = !row.Children.OfType<Switch>().First().IsToggled;
            else
                Output.WriteLine("unknown input: " + word);
        }

        /// <summary>利用者に見えるもの</summary>
        public void Show()
        {
            if (TopPage != App.MainPage)
            {
                foreach (var line in Lines(TopPage)) Output.WriteLine("  " + line);
                return;
            }

            // The note prints only when it differs from the last Show, while the LCD and
            // indicators print every time.
            var note = string.Join(" / ", Lines(Descendants(App.MainPage).OfType<NotePanel>().First()));
            if (note != _lastNote) Output.WriteLine("note: " + note);
            _lastNote = note;

            Output.WriteLine("LCD: " + LcdText());
            Output.WriteLine("indicators: " + string.Join(" ", Indicators()));
            var menu = Descendants(App.MainPage).OfType<Menu>().FirstOrDefault();
            if (menu != null && menu.IsVisible)
                Output.WriteLine("menu: " + string.Join(" | ", Descendants(menu).OfType<MenuItem>().Select(m => Lines(m).Single().Trim())));
        }

        /// <summary>LcdPanel が受け取った値の表示: 括弧の深さ、仮数部 (+ は空白)、指数部</summary>
        public string LcdText()
        {
            // Fixed widths: 3 characters for the bracket column, 13 for the right-aligned
            // mantissa, a space, and 3 for the exponent, with trailing blanks trimmed. Bracket
            // level 2 gives "C02". At level 0, a mantissa "+12" with an empty exponent gives 14
            // spaces followed by "12".
            var value = Lcd.Text;
            var item = ValueUtil.GetDisplayValue(value);
            var kakko = value.KakkoLevel > 0 ? "C" + value.KakkoLevel.ToString("00") : "";
            return (kakko.PadRight(3) + item.Mantissa.Replace("+", " ").PadLeft(13) + " " + item.Exponent.Replace("+", " ").PadLeft(3)).TrimEnd();
        }

        /// <summary>点いている表示器</summary>
        public IEnumerable<string> Indicators()
        {
            var i = Descendants(App.MainPage).OfType<Indicator>().First();
            var all = new[]
            {
                Tuple.Create(i.IsInverse, "INV"), Tuple.Create(i.HasMemory, "M"), Tuple.Create(i.IsConstantCalc, "K"),
                Tuple.Create(i.IsDegree, "DEG"), Tuple.Create(i.IsRadian, "RAD"), Tuple.Create(i.IsGrade, "GRA"),
                Tuple.Create(i.IsFix, "FIX"), Tuple.Create(i.IsSci, "SCI"), Tuple.Create(i.IsBinary, "BIN"),
                Tuple.Create(i.IsOctal, "OCT"), Tuple.Create(i.IsHexadecimal, "HEX"), Tuple.Create(i.IsSd, "SD"),
            };
            return all.Where(t => t.Item1).Select(t => t.Item2);
        }

        /// <summary>
        /// Walks depth-first, each parent before its children, hidden elements included; Visible
        /// below skips hidden branches instead.
        /// </summary>
        public static IEnumerable<Element> Descendants(Element element)
        {
            return element.LogicalChildren.SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        static IEnumerable<Element> Visible(Element element)
        {
            return element.LogicalChildren.Where(c => !(c is VisualElement) || ((VisualElement)c).IsVisible)
                .SelectMany(c => new[] { c }.Concat(Visible(c)));
        }

        /// <summary>見えている要素を文字の行にする (Grid は行ごと、横の StackLayout は一行)</summary>
        public static List<string> Lines(Element element)
        {
            var visual = element as VisualElement;
            if (visual != null && !visual.IsVisible) return new List<string>();

            if (element is Label)
            {
                var label = (Label)element;
                // FormattedText wins over Text, and line breaks become "/", so a label gives
                // exactly one line, possibly blank.
                var text = label.FormattedText != null ? label.FormattedText.ToString() : label.Text;
                return new List<string> { text.Replace(Environment.NewLine, "/") };
            }
            if (element is GLabel) return new List<string> { ((GLabel)element).Text };
            if (element is Switch) return new List<string> { ((Switch)element).IsToggled ? "[on]" : "[off]" };
            if (element is Slider) return new List<string> { "[" + ((Slider)element).Value + "]" };
            if (element is Button) return new List<string> { "(" + ((Button)element).Text + ")" };
            if (element is WebView) return HtmlLines(((HtmlWebViewSource)((WebView)element).Source).Html);

            var lines = new List<string>();
            if (element is TableSection) lines.Add(((TableSection)element).Title);
            if (element is Grid)
            {
                // Gives one line per Grid.Row in ascending order, with each row's children ordered
                // by Grid.Column. Spans are ignored, so a child spanning rows shows only in its
                // first row. A Switch at column 0 and a Label "A" at column 1 give "[off] A".
                foreach (var row in element.LogicalChildren.GroupBy(c => (int)c.GetValue(Grid.RowProperty)).OrderBy(g => g.Key))
                    lines.Add(Join(row.OrderBy(c => (int)c.GetValue(Grid.ColumnProperty))));
            }
            else if (element is StackLayout && ((StackLayout)element).Orientation == StackOrientation.Horizontal)
                lines.Add(Join(element.LogicalChildren));
            else
                lines.AddRange(element.LogicalChildren.SelectMany(Lines));
            return lines.Where(l => l.Trim().Length > 0).ToList();
        }

        static string Join(IEnumerable<Element> elements)
        {
            return string.Join(" ", elements.SelectMany(Lines).Select(l => l.Trim()).Where(l => l.Length > 0));
        }

        static List<string> HtmlLines(string html)
        {
            // The order matters. The head is cut (greedily, from the first <head> to the last
            // </head>), block tags become line breaks, the remaining tags are stripped, and only
            // then are entities decoded, so "&lt;b&gt;" survives as text.
            html = Regex.Replace(html, "<head>.*</head>", "", RegexOptions.Singleline);
            html = Regex.Replace(html, "<(br|p|li|h[1-6]|/p|/li|/h[1-6])[^>]*>", "\n");
            html = WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", ""));
            return html.Split('\n').Select(l => Regex.Replace(l, "\\s+", " ").Trim()).Where(l => l.Length > 0).ToList();
        }
    }
}
