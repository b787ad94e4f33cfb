/*
 * Holds the value being entered or shown. Digit keys fill three key lists, for integer, fraction
 * and exponent parts, along with sign and mode flags. A value handed in by SetValue replaces them
 * and sets _hasValue, and any key that Push accepts clears that flag so typed input takes over
 * again. Reading the value turns the entered keys into text and parses it according to the global
 * base mode. SetOperation stores that number with an operator key as the pending operation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.Converters;
using Core.Enums;
using Core.Funcs;
using Core.Numbers;

namespace Core.Registers
{
    public class XRegister
    {
        /// <summary>
        /// 次の演算子
        /// </summary>
        /// <value>The vo.</value>
        private ValueOperation _vo;

        /// <summary>
        /// 外部から値が来た時の値
        /// </summary>
        private IValue _value;

        /// <summary>
        /// True while _value, not the key lists, is the current value.
        /// </summary>
        private bool _hasValue;

        // 入力値設定
        private readonly List<Keys> _intList = new List<Keys>();
        private readonly List<Keys> _decimalList = new List<Keys>();
        private readonly List<Keys> _exponentialList = new List<Keys>();
        private bool _intPlus = true;
        private bool _expPlus = true;
        private bool _hasPeriod;
        private bool _isExp;

        /// <summary>
        /// The pending operation _vo is null until an operator is set; Clear, and so both SetValue
        /// overloads, reset it.
        /// </summary>
        public bool HasOperation
        {
            get { return _vo != null; }
        }

        public XRegister()
        {
            Clear();
        }

        public void Clear()
        {
            _intList.Clear();
            _decimalList.Clear();
            _exponentialList.Clear();
            _intPlus = true;
            _expPlus = true;
            _hasPeriod = false;
            _isExp = false;

            _value = null;
            _hasValue = false;
            _vo = null;
        }

        public void SetValue(double val)
        {
            // Clears all entry state, including any pending operation, before holding the new
            // value.
            Clear();

            _value = new DecimalValue {Value = val};

            _hasValue = true;
        }

        /// <summary>
        /// 計算結果の外部セット
        /// </summary>
        /// <param name="val"></param>
        public void SetValue(IValue val)
        {
            Clear();

            _value = val;
            _hasValue = true;
        }

        /// <summary>
        /// 現在の値を数値で取得します(多進数の場合変換)
        /// </summary>
        /// <returns></returns>
        public IValue GetValueAsNumber()
        {
            var val = GetValue();
            // A held KeyValue is re-read through its text so callers get a number; other held
            // values are returned as they are.
            if (val is KeyValue)
            {
                return GetNumericValue();
            }
            return val;
        }

        /// <summary>
        /// 現在の値を切り捨てて整数で返す
        /// </summary>
        /// <returns></returns>
        public IValue GetValueAsNumberRoundDown()
        {
            var val = GetValueAsNumber();

            // Truncates toward zero, so -2.7 gives -2.
            return new DecimalValue
            {
                Value = System.Math.Truncate(val.Value),
            };
        }

        /// <summary>
        /// In binary mode the text "101" gives 5, and a full-width string with its top bit set
        /// reads as negative through BitConv.
        /// </summary>
        private IValue GetNumericValue()
        {
            // The text comes from ToString: the held value's own text when _hasValue is set,
            // otherwise the entered keys, such as "-12.5".
            var str = ToString();

            switch (CalcState.BaseNumber)
            {
                case ModeBaseNumbers.Binary:
                    return new DecimalValue
                    {
                        Value = BitConv.FromBinary(str)
                    };
                case ModeBaseNumbers.Octal:
                    return new DecimalValue
                    {
                        Value = BitConv.FromOctal(str)
                    };
                case ModeBaseNumbers.Decimal:
                    return GetDecimalValue(str);
                case ModeBaseNumbers.Hexadecimal:
                    return new DecimalValue
                    {
                        Value = BitConv.FromHexa(str)
                    };
            }
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// 現在の値を取得します(値が確定していたらそちらを・・・）
        /// </summary>
        /// <returns>The value.</returns>
        public IValue GetValue()
        {
            if (_hasValue)
            {
                // A clone, so callers cannot change the held value through the result.
                return _value.Clone();
            }

            return GetNumericValue();
        }

        /// <summary>
        /// 表示用の値を取得します
        /// </summary>
        /// <returns></returns>
        public IValue GetDisplayValue()
        {
            // A held value is shown as GetNumericValue re-reads it from its text.
            if (_hasValue)
            {
                // 0除算とかすると、これが走る
                return GetNumericValue();
            }

            // 次の演算が見えているときは、数値を入れていないと判断する
            if (_vo == null)
            {
                // The raw keys, including period, sign and exponent markers, are passed on rather
                // than a parsed number.
                var ans = new KeyValue();

                ans.AddKeys(CreateInputKeyList());

                return ans;
            }

            // With an operator pending and nothing held, the display shows the operand stored by
            // SetOperation.
            return _vo.Value;
        }

        /// <summary>
        /// 文字列から数字へ変換
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        private IValue GetDecimalValue(string v)
        {
            // No text, such as an empty entry, reads as zero.
            if(string.IsNullOrEmpty(v))
            {
                return new DecimalValue{ Value = 0 };
            }

            // Fraction separators never reach the text because Key2Number drops them, so fraction
            // input is detected from the integer key list instead.
            if (_intList.Contains(Keys.Fraction))
            {
                var fv = new FractionValue();
                fv.SetInputValue(_intList, !_intPlus);

                if (fv.IsFraction())
                {
                    // 不正な値の時は整数に変更する
                    return fv.ToKabunsu().Yakubun().ToTaibunsu();
                }

                return fv.ToDecimalValue();
            }

            // A held SixtyValue or FractionValue is returned itself, neither cloned nor parsed
            // from its text.
            if (_value is SixtyValue
                || _value is FractionValue)
            {
                return _value;
            }

            double tmp;
            // The text uses a lowercase e, which NumberStyles.Float accepts: "12.5e-03" parses to
            // 0.0125.
            if (double.TryParse(v, System.Globalization.NumberStyles.Float, CalcState.DefaultCulture, out tmp))
            {
                return new DecimalValue
                {
                    Value = tmp,
                    InExponent = _isExp
                };
            }

            // 未入力時はシフトしたのでここへ来る
            return new DecimalValue {Value = 0};
        }

        /// <summary>
        /// サイエンティフィック用演算子取得
        /// </summary>
        /// <returns></returns>
        public ValueOperation GetValueOperation()
        {
            if (_vo == null)
            {
                // A fresh placeholder with no value and Keys.None, so callers need not test for
                // null.
                return new ValueOperation
                {
                    Value = null,
                    Operation = Keys.None,
                };
            }

            return _vo;
        }

        /// <summary>
        /// サイエンティフィック用演算子設定
        /// </summary>
        /// <param name="key"></param>
        public void SetOperation(Keys key)
        {
            _vo = new ValueOperation
            {
                Value = GetValueAsNumber(),
                Operation = key,
            };
        }

        /// <summary>
        /// 文字列化
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (_hasValue)
            {
                // 分数値取得
                if (_value == null)
                {
                    // オーバーフロー値で呼ばれた
                    throw new LimitOverException();
                }

                return _value.ToString();
            }

            var sb = new StringBuilder();

            // Builds the entry text in order: sign, integer digits, period and fraction digits,
            // then e, exponent sign and two exponent digits. Keys 1, 2, Period, 5, Exp, 3 and
            // SignChange give "12.5e-03".
            sb.Append(_intPlus ? "" : "-");
            sb.Append(Key2Number(_intList));

            if (_hasPeriod)
            {
                sb.Append(".");
                sb.Append(Key2Number(_decimalList));
            }

            if (_isExp)
            {
                sb.Append("e");
                sb.Append(_expPlus ? "" : "-");
                sb.Append(Key2Number(_exponentialList));
            }

            return sb.ToString();
        }

        /// <summary>
        /// キー入力
        /// </summary>
        /// <param name="key">キー</param>
        public bool Push(Keys key)
        {
            // Only an accepted key returns true; the held value then no longer counts, so the
            // entered keys are read again.
            var ret = PushProc(key);
            if (ret)
            {
                _hasValue = false;
            }
            return ret;
        }

        private bool PushProc(Keys key)
        {
            switch (key)
            {
                case Keys.Period:
                    // Repeated periods only set the flag again.
                    _hasPeriod = true;
                    return true;

                case Keys.Exp:
                    // すでに指数入力中の場合は、無視
                    if (_isExp)
                    {
                        return true;
                    }

                    // 指数に変更
                    _isExp = true;
                    // Seeds the exponent with two zeros, a fixed two-digit window that PushExp
                    // shifts.
                    _exponentialList.Add(Keys.Num0);
                    _exponentialList.Add(Keys.Num0);
                    return true;

                case Keys.SignChange:
                {
                    if (_isExp)
                    {
                        _expPlus = !_expPlus;
                    }
                    else
                    {
                        // With a held value the sign flips on that value itself, and returning
                        // false keeps _hasValue set so it stays current.
                        if (_hasValue)
                        {
                            // 合わせとく
                            _value.SignChange();
                            return false;
                        }
                        _intPlus = !_intPlus;
                    }
                }
                    return true;
                case Keys.Negative:
                    // Negates the current value, typed or held, and stores it through SetValue,
                    // whose Clear also wipes the entry lists and any pending operation.
                    var val = GetValue();
                    SetValue(-val.Value);
                    return false;

                default:
                    // Digits go to the exponent first, then to the fraction once a period is in,
                    // otherwise to the integer part.
                    if (_isExp)
                    {
                        return PushExp(key);
                    }

                    if (_hasPeriod)
                    {
                        return PushDecimal(key);
                    }

                    return PushInt(key);
            }
        }

        /// <summary>
        /// 現在の入力状態内容取得
        /// </summary>
        /// <returns></returns>
        private List<Keys> CreateInputKeyList()
        {
            // Lists keys in the order integer digits, period and fraction digits, a SignChange
            // marker for a negative number, then Exp with the exponent digits and its own
            // SignChange marker.
            var ret = new List<Keys>();

            ret.AddRange(_intList);
            if (_hasPeriod)
            {
                ret.Add(Keys.Period);
                ret.AddRange(_decimalList);
            }
            if (!_intPlus)
            {
                ret.Add(Keys.SignChange);
            }
            if (_isExp)
            {
                ret.Add(Keys.Exp);
                ret.AddRange(_exponentialList);
                if (!_expPlus)
                {
                    ret.Add(Keys.SignChange);
                }
            }
            return ret;
        }

        private int GetTotalLength()
        {
            // Fraction separator keys sit in the integer list, so they count toward the digit
            // limit too.
            return _intList.Count + _decimalList.Count;
        }

        /// <summary>
        /// 整数入力
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns></returns>
        private bool PushInt(Keys key)
        {
            // 現在入力済みの桁数
            var totalLength = GetTotalLength();

            // 10桁入力済みならば、終了
            if (totalLength >= CalcState.MaxDigit || (CalcState.BaseNumber == ModeBaseNumbers.Hexadecimal && totalLength >= CalcState.MaxDigitHex))
            {
                // A full entry rejects the key; hex mode is also held to MaxDigitHex.
                return false;
            }
            switch (key)
            {
                case Keys.Num1:
                case Keys.Num2:
                case Keys.Num3:
                case Keys.Num4:
                case Keys.Num5:
                case Keys.Num6:
                case Keys.Num7:
                case Keys.Num8:
                case Keys.Num9:
                case Keys.NumA:
                case Keys.NumB:
                case Keys.NumC:
                case Keys.NumD:
                case Keys.NumE:
                case Keys.NumF:
                    _intList.Add(key);
                    return true;
                case Keys.Num0:
                    // 前にすでに値が入っている場合は追加
                    if (_intList.Count > 0)
                    {
                        _intList.Add(key);
                    }
                    // The key counts as accepted even when a leading zero is dropped, so typing 0
                    // first leaves the list empty.
                    return true;

                case Keys.Fraction:
                    // 先頭2文字の位置にないと入力できない
                    if (_intList.Count(k => k == Keys.Fraction) > 1)
                    {
                        // A third separator is ignored yet reported as accepted, so at most two
                        // are kept.
                        return true;
                    }

                    _intList.Add(key);
                    return true;
            }

            // 入力モードじゃなくなったので、false
            return false;
        }

        /// <summary>
        /// 小数部分入力
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool PushDecimal(Keys key)
        {
            // 現在入力済みの桁数
            // 10桁入力済みならば、終了
            if (GetTotalLength() >= CalcState.MaxDigit)
            {
                // Unlike PushInt, only MaxDigit applies here, and only decimal digits are taken.
                return false;
            }
            switch (key)
            {
                case Keys.Num0:
                case Keys.Num1:
                case Keys.Num2:
                case Keys.Num3:
                case Keys.Num4:
                case Keys.Num5:
                case Keys.Num6:
                case Keys.Num7:
                case Keys.Num8:
                case Keys.Num9:
                    _decimalList.Add(key);
                    return true;
            }

            // 入力モードじゃなくなったので、false
            return false;
        }

        /// <summary>
        /// 指数入力
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool PushExp(Keys key)
        {
            switch (key)
            {
                case Keys.Num0:
                case Keys.Num1:
                case Keys.Num2:
                case Keys.Num3:
                case Keys.Num4:
                case Keys.Num5:
                case Keys.Num6:
                case Keys.Num7:
                case Keys.Num8:
                case Keys.Num9:
                    // Shifts the two-digit window left: after Exp, keys 1 then 2 turn 00 into 01
                    // and then 12.
                    _exponentialList.RemoveAt(0);
                    _exponentialList.Add(key);
                    // Returns false even for an accepted exponent digit, so Push leaves _hasValue
                    // unchanged.
                    return false;
            }

            // 入力モードじゃなくなったので、false
            return false;
        }

        /// <summary>
        /// Maps digit and period keys to characters, with letters in uppercase; every other key,
        /// such as a fraction separator, becomes an empty string.
        /// </summary>
        public static string Key2Number(IEnumerable<Keys> list)
        {
            var ret = list.Select(k =>
                {
                    switch (k)
                    {
                        case Keys.Num0:
                            return "0";
                        case Keys.Num1:
                            return "1";
                        case Keys.Num2:
                            return "2";
                        case Keys.Num3:
                            return "3";
                        case Keys.Num4:
                            return "4";
                        case Keys.Num5:
                            return "5";
                        case Keys.Num6:
                            return "6";
                        case Keys.Num7:
                            return "7";
                        case Keys.Num8:
                            return "8";
                        case Keys.Num9:
                            return "9";
                        case Keys.NumA:
                            return "A";
                        case Keys.NumB:
                            return "B";
                        case Keys.NumC:
                            return "C";
                        case Keys.NumD:
                            return "D";
                        case Keys.NumE:
                            return "E";
                        case Keys.NumF:
                            return "F";
                        case Keys.Period:
                            return ".";

                    }
                    return "";
                });

            return string.Join("", ret);
        }
    }
}
