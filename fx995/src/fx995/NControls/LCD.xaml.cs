/*
 * Draws an IValue on a calculator-style LCD made of eleven mantissa cells and three exponent
 * cells. A change to the bindable Text property runs the static handler, which clears every cell.
 * It then formats the value through ValueUtil.GetDisplayValue and writes the mantissa, the
 * exponent and the bracket level. Cell arrays are ordered right to left, so index 0 is the
 * rightmost cell.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Linq;
using fx995.Utils;
using Core.Numbers;

namespace fx995.NControls
{
	public partial class LCD : ContentView
    {
        /// <summary>
        /// 桁
        /// </summary>
        private Digit[] _segs;
        /// <summary>
        /// 指数部
        /// </summary>
        private Digit[] _exps;

        public LCD()
        {
            InitializeComponent();
            // Has to run before Clear, which writes into the cell arrays.
            InitializeSegments();
            Clear();
        }

        //スロットの消去
        private void Clear()
        {
            // Eleven spaces, one per mantissa cell, so every cell is blanked before the initial
            // zero is drawn.
            var mantissa = " ".PadLeft(11);
            SetMantissa(mantissa);
            var exponent = " ".PadLeft(3);
            SetExponent(exponent);

            _segs[0].SetText(new DigitData('0', true));     //初期表示
        }

        /// <summary>
        /// textプロパティの変更を通知するハンドラ
        /// </summary>
        /// <param name="bindable"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        private async static void HandleTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            LCD lcd = (LCD)bindable;
            IValue value = (IValue)newValue;
            // For values other than KeyValue, the display blanks for 100 ms. If Text changed
            // during the wait, this call stops and leaves drawing to the newer change.
            if (!(newValue is KeyValue))
            {
                lcd.Body.IsVisible = false;
                await Task.Delay(100);
                if (lcd.Text != value) return;
            }
            lcd.Clear();

            var lcdItem= ValueUtil.GetDisplayValue(value);
            lcd.SetMantissa(lcdItem.Mantissa);
            lcd.SetExponent(lcdItem.Exponent);
            // Runs after SetMantissa so the bracket marker overwrites the leftmost mantissa cells.
            lcd.SetKakko(value.KakkoLevel);
            lcd.Body.IsVisible = true;
        }

        private void SetMantissa(string text)
        {
            var period = false;
            var digits = text.ToCharArray();
            // A '.' takes no cell of its own, so one extra character is taken when a point is
            // present.
            var length = 11 + (digits.Contains('.') ? 1 : 0);   //ピリオド対応
            var strs = digits.Take(length).Reverse().ToArray();
            //指数部を消した上でピリオド以外なら表示
            var digit = 0;
            for (var i = 0; i < strs.Length; i++)
            {
                // Reversed order puts the point before the digit written to its left, so that
                // digit gets WithPeriod. For example, "12.5" puts 5 in cell 0, 2 with a point in
                // cell 1 and 1 in cell 2.
                if (strs[i] == '.')
                {
                    //ピリオドなら次に持っていく
                    period = true;
                    continue;
                }
                //表示
                var item = new DigitData(strs[i], period);
                _segs[digit].SetText(item);
                period = false;
                digit++;
            }
        }

        private void SetExponent(string text)
        {
            //反転
            var items = text.ToCharArray().Reverse().ToArray();
            for (var i = 0; i < items.Length; i++)
            {
                _exps[i].SetText(new DigitData(items[i], false));
            }
        }

        private void SetKakko(int level)
        {
            // Level 0 draws nothing. Level 3 writes "C03" as C on D11, 0 on D10 and 3 on D9.
            if (level == 0) return;
            var levelText = "C" + level.ToString("00");
            var items = levelText.ToCharArray();
            var digit = _segs.Length - 1; //桁
            for (var i = 0; i < items.Length; i++)
            {
                //表示
                var item = new DigitData(items[i], false);
                _segs[digit].SetText(item);
                digit--;
            }
        }

        /// <summary>
        /// Defaults to DecimalValue.DefaultValue, and every change goes through
        /// HandleTextPropertyChanged.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(IValue), typeof(LCD), DecimalValue.DefaultValue, BindingMode.OneWay, null, HandleTextPropertyChanged);

        /// <summary>
        /// 表示するテキストを取得または設定する
        /// </summary>
        /// <value>The text.</value>
        public IValue Text
        {
            get { return (IValue)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        //桁とピリオドマークを紐付ける
        private void InitializeSegments()
        {
            // D1 comes first because index 0 is the rightmost cell.
            _segs = new[] { D1, D2, D3, D4, D5, D6, D7, D8, D9, D10, D11 };
            _exps = new[] { E1, E2, E3 };
        }

    }

}
