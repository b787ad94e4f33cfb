/*
 * Collects the keys pressed while a number is being entered, as a list, together with separate
 * sign flags for the mantissa and the exponent. It does no arithmetic: Value throws
 * NotImplementedException and each operation throws InvalidOperationException. Its angle unit and
 * number type are read from the global CalcState on each access. In decimal mode the type depends
 * on whether a sexagesimal or fraction key has been typed.
 */
using Core.Enums;
using Core.Registers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Numbers
{
    public class KeyValue : IValue
    {
        private List<Keys> _keyBuffer = new List<Keys>();
        private bool _isMinus = false;
        public int KakkoLevel { get; set; }

        public KeyValue()
        {
        }

        public Angles Angle 
        {
            get
            {
                switch (CalcState.Angle)
                {
                    case ModeAngles.Degree:
                        return Angles.Degree;
                    case ModeAngles.Radian:
                        return Angles.Radian;
                    case ModeAngles.Grade:
                        return Angles.Grade;
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        public double Value => throw new NotImplementedException();

        #region 四則演算

        public IValue Add(IValue val)
        {
            throw new InvalidOperationException();
        }

        public IValue Divide(IValue val)
        {
            throw new InvalidOperationException();
        }

        public IValue Multiply(IValue val)
        {
            throw new InvalidOperationException();
        }

        public IValue Subtract(IValue val)
        {
            throw new InvalidOperationException();
        }

        public IValue XPowerY(IValue val)
        {
            throw new InvalidOperationException();
        }

        #endregion

        public bool InExponent { get; set; }
        public bool IsMinus => _isMinus;
        /// <summary>
        /// A single shared instance; Clear and AddKey mutate it, so changes are seen by every
        /// holder of DefaultValue.
        /// </summary>
        public static KeyValue DefaultValue = new KeyValue();

        public NumberTypes NumberType
        {
            get
            {
                switch (CalcState.BaseNumber)
                {
                    case ModeBaseNumbers.Binary:
                        return NumberTypes.Binary;
                    case ModeBaseNumbers.Octal:
                        return NumberTypes.Octal;
                    case ModeBaseNumbers.Hexadecimal:
                        return NumberTypes.HexaDecimal;
                    default:
                        // 以下10進数のとき

                        if (_keyBuffer.Contains(Keys.HourMinuteSecond))
                        {
                            return NumberTypes.SixtyDecimal;
                        }
                        else if (_keyBuffer.Contains(Keys.Fraction))
                        {
                            return NumberTypes.Fraction;
                        }
                        else
                        {
                            return NumberTypes.Decimal;
                        }
                }
            }
        }

        /// <summary>
        /// Only the key list is emptied; the mantissa and exponent sign flags keep their values.
        /// </summary>
        public void Clear()
        {
            _keyBuffer.Clear();
        }

        /// <summary>
        /// The keys are copied into the new instance's own list, so later input to either instance
        /// does not affect the other.
        /// </summary>
        public IValue Clone()
        {
            var val = new KeyValue();
            val._keyBuffer.AddRange(_keyBuffer);
            val._isMinus = _isMinus;
            val.IsExponentMinus = IsExponentMinus;
            return val;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so a caller's changes alter this value's
        /// buffer.
        /// </summary>
        public IList<Keys> GetKeyBuffer() => _keyBuffer;

        public bool IsExponentMinus;

        /// <summary>
        /// プラスマイナス反転
        /// </summary>
        public void SignChange()
        {
            // Once an Exp key is in the buffer, a sign change applies to the exponent instead of
            // the mantissa: 1.5 Exp 3 followed by ± makes the exponent negative and leaves the
            // mantissa positive.
            if (_keyBuffer.Contains(Keys.Exp))
            {
                IsExponentMinus = !IsExponentMinus;
                return;
            }
            else
            {
                _isMinus = !_isMinus;
            }
        }

        /// <summary>
        /// リストに押したキーを追加
        /// </summary>
        /// <param name="key"></param>
        public void AddKey(Keys key)
        {
            // A leading period gets a 0 in front, so typing . 5 stores 0 . 5.
            if (key == Keys.Period && _keyBuffer.Count == 0)
            {
                _keyBuffer.Add(Keys.Num0);
            }
            // The SignChange key itself is also stored in the buffer before the flag is toggled.
            _keyBuffer.Add(key);

            if (key == Keys.SignChange)
            {
                SignChange();
            }
        }

        public void AddKeys(IEnumerable<Keys> keys)
        {
            foreach (var k in keys)
            {
                AddKey(k);
            }
        }
    }
}
