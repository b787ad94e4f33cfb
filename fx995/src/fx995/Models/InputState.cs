/*
 * Tracks the calculator's entry modes as bool flags and turns each pressed button into a logical
 * key plus an optional digit argument. SetKey resets LogicalKey and OptionKey, then offers the
 * button to four handlers in a fixed order: clear, modifier, buffer and state change. The first
 * handler that claims the button ends the call with true; false tells the caller to resolve the
 * button elsewhere. Mode selection spans several presses: Mode raises InMode, the next key picks a
 * setting, and for Fix or Sci a third, digit key supplies the digit count through OptionKey. Base
 * and angle flags stay one-hot because each setter clears its group first.
 */
using System.Collections.Generic;

using Core;

using Core.Enums;

using fx995.Enums;



namespace fx995.Models

{

    public class InputState

    {

        // モード状態を扱うパブリックプロパティ

        public bool InInverse;

        /// <summary>
        /// Raised by the Mode button and lowered by whichever key completes or cancels the mode
        /// selection.
        /// </summary>
        public bool InMode;

        /// <summary>
        /// Set by Mode then 7. A non-digit key leaves it set, because StateChangeModeFixAction only
        /// clears it on a digit.
        /// </summary>
        public bool InModeFix;

        /// <summary>
        /// Same as InModeFix, but armed by Mode then 8 and resolved by StateChangeModeSciAction.
        /// </summary>
        public bool InModeSci;



        public bool InHyperbolic;

        public bool InInputMantissa;

        public bool InInputExponent;

        public bool IsInputFraction;

        public bool IsInputSixty;



        /// <summary>
        /// After SetBinary, SetOctal, SetDecimal or SetHexaDecimal, exactly one of these four base
        /// flags is true.
        /// </summary>
        public bool InBinary;

        public bool InOctal;

        public bool InDecimal;

        public bool InHexadecimal;

        /// <summary>
        /// A second one-hot group, for angle units, kept the same way through ResetAngle.
        /// </summary>
        public bool InDegree;

        public bool InRadian;

        public bool InGrade;

        /// <summary>
        /// Set by Mode then the period key, and cleared only by Reset. While it is set, ClearAction
        /// does not claim the AllClear button.
        /// </summary>
        public bool InSd;



        /// <summary>
        /// Result of the last SetKey call. None means the press changed only internal state, and
        /// MainModel then sends nothing to the calculator.
        /// </summary>
        public Keys LogicalKey { get; private set; }



        /// <summary>
        /// Digit argument for ModeFix or ModeSci; None for every other key.
        /// </summary>
        public Keys OptionKey { get; private set; }



        // クラスのインスタンス化

        public InputState()

        {

            // A new instance starts in decimal base, with degree angles and mantissa entry, and
            // every mode flag off.
            this.Reset();

        }



        /// <summary>
        /// Built once on first use and shared by all instances. It maps the ten digit buttons to
        /// the matching digit keys, so the Fix and Sci selections accept only 0-9 as their
        /// argument.
        /// </summary>
        static System.Lazy<System.Collections.Generic.Dictionary<Buttons, Keys>> _bkDic = new System.Lazy<System.Collections.Generic.Dictionary<Buttons, Core.Enums.Keys>>(() =>

        {

            var ret = new System.Collections.Generic.Dictionary<Buttons, Keys>(10);

            ret.Add(Buttons.Num0, Keys.Num0);

            ret.Add(Buttons.Num1, Keys.Num1);

            ret.Add(Buttons.Num2, Keys.Num2);

            ret.Add(Buttons.Num3, Keys.Num3);

            ret.Add(Buttons.Num4, Keys.Num4);

            ret.Add(Buttons.Num5, Keys.Num5);

            ret.Add(Buttons.Num6, Keys.Num6);

            ret.Add(Buttons.Num7, Keys.Num7);

            ret.Add(Buttons.Num8, Keys.Num8);

            ret.Add(Buttons.Num9, Keys.Num9);

            return ret;

        });



        // 全状態の初期化、メモリ以外の初期化を行う

        public void Reset()

        {

            // Unlike Clear, Reset also drops a pending Fix or Sci selection, the SD flag, and the
            // base and angle settings.
            this.InInverse = false;

            this.InMode = false;

            this.InModeFix = false;

            this.InModeSci = false;

            this.InHyperbolic = false;



            this.InInputExponent = false;

            this.IsInputFraction = false;

            this.IsInputSixty = false;

            this.InSd = false;

            this.InInputMantissa = true;



            this.SetDecimal();

            this.SetDegree();

            this.SetNormal();

        }



        public void AllClear()

        {

            // All-clear goes through Clear, so it keeps the base, angle, SD and pending Fix or Sci
            // settings.
            this.Clear();

        }



        // 状態のクリア、画面を再入力したとき使用

        public void Clear()

        {

            // Clears only the transient entry flags; InModeFix, InModeSci, InSd and the base and
            // angle groups survive.
            this.InInverse = false;

            this.InMode = false;

            this.InHyperbolic = false;

            this.InInputExponent = false;

            this.IsInputFraction = false;

            this.IsInputSixty = false;



            this.InInputMantissa = true;

        }



        // 各ボタン押下に伴う状態伴う状態変化の判定

        public bool SetKey(Buttons keyId)

        {

            // Reset first so that a handler claiming a button without assigning these reports
            // None, not the previous press's keys.
            LogicalKey = Keys.None;

            OptionKey = Keys.None;



            // Order matters. Clear keys win over any pending mode, and ModifierAction runs before
            // BufferAction, so while InMode is set a key after Period cancels the mode instead of
            // selecting a setting.
            if (this.ClearAction(keyId)) return true;

            if (this.ModifierAction(keyId)) return true;

            if (this.BufferAction(keyId)) return true;

            if (this.StateChnageAction(keyId)) return true;



            return false;

        }



        private bool ClearAction(Buttons keyId)

        {

            // 画面(XRegister)のクリアは状態無視して行う

            if (keyId == Buttons.Clear)

            {

                Clear();

                LogicalKey = Core.Enums.Keys.C;

                return true;

            }



            // While InSd is set, AllClear is not claimed here and falls through to the later
            // handlers and then to the caller.
            if (keyId == Buttons.AllClear && !InSd)

            {

                AllClear();

                LogicalKey = Core.Enums.Keys.Ac;

                return true;

            }



            return false;

        }



        private bool ModifierAction(Buttons keyId)

        {

            // 直後の入力がkeyId 10より大きい場合、モード状態を解除する

            if (InMode && keyId > Buttons.Period)

            {

                // The cancelling key is consumed, so that press has no other effect.
                InMode = false;

                return true;

            }



            // Mode and Inverse toggle, so pressing either one twice undoes it.
            if (keyId == Buttons.Mode)

            {

                InMode = !InMode;

                return true;

            }



            if (keyId == Buttons.Inverse)

            {

                InInverse = !InInverse;

                return true;

            }



            // Hyperbolic acts as a modifier only in decimal base. In other bases the button falls
            // through unclaimed.
            if (keyId == Buttons.Hyperbolic && CalcState.BaseNumber == ModeBaseNumbers.Decimal)

            {

                InHyperbolic = !InHyperbolic;

                return true;

            }



            return false;

        }





        private bool BufferAction(Buttons keyId)

        {

            if (InMode)

            {

                // Fix and Sci still need a digit, so these two keys only arm InModeFix or
                // InModeSci and end the mode selection, without producing a logical key.
                switch (keyId)

                {

                    case Buttons.Num7:

                        InModeFix = true;

                        InMode = false;

                        return true;



                    case Buttons.Num8:

                        InModeSci = true;

                        InMode = false;

                        return true;

                }

            }

            return false;

        }



        private bool StateChnageAction(Buttons keyId)

        {

            // A pending Mode takes precedence, then the Fix selection, then the Sci selection.
            // With none of them pending, the button is left for the caller.
            if (InMode)

            {

                return StateChangeModeAction(keyId);

            }



            if (InModeFix)

            {

                return StateChangeModeFixAction(keyId);

            }



            if (InModeSci)

            {

                return StateChangeModeSciAction(keyId);

            }



            return false;

        }



        private bool StateChangeModeAction(Buttons keyId)

        {

            // Example: Mode then 3 arrives here as Num3, selects hexadecimal and reports ModeHexa.
            switch (keyId)

            {

                case Buttons.Period:

                    InSd = true;

                    LogicalKey = Core.Enums.Keys.ModeSD;

                    break;



                case Buttons.Num0:

                    this.SetDecimal();

                    LogicalKey = Core.Enums.Keys.ModeDecimal;

                    break;



                case Buttons.Num1:

                    this.SetBinary();

                    LogicalKey = Core.Enums.Keys.ModeBinary;

                    break;



                case Buttons.Num2:

                    this.SetOctal();

                    LogicalKey = Core.Enums.Keys.ModeOctal;

                    break;



                case Buttons.Num3:

                    this.SetHexaDecimal();

                    LogicalKey = Core.Enums.Keys.ModeHexa;

                    break;



                case Buttons.Num4:

                    this.SetDegree();

                    LogicalKey = Core.Enums.Keys.ModeDegree;

                    break;



                case Buttons.Num5:

                    this.SetRadian();

                    LogicalKey = Core.Enums.Keys.ModeRadian;

                    break;



                case Buttons.Num6:

                    this.SetGrade();

                    LogicalKey = Core.Enums.Keys.ModeGrade;

                    break;



                case Buttons.Num9:

                    this.SetNormal();

                    LogicalKey = Core.Enums.Keys.ModeReset;

                    break;

            }

            // Every key that reaches here ends mode selection and is claimed. A key not listed
            // above therefore reports None.
            InMode = false;



            return true;

        }



        private bool StateChangeModeFixAction(Buttons keyId)

        {

            Core.Enums.Keys option;

            // Example: Mode, 7, 4 arms InModeFix, then reports ModeFix with OptionKey Num4. A
            // non-digit returns false and keeps InModeFix set for a later digit.
            if (_bkDic.Value.TryGetValue(keyId, out option))

            {

                LogicalKey = Core.Enums.Keys.ModeFix;

                OptionKey = option;

                InModeFix = false;

                return true;

            }

            return false;

        }



        private bool StateChangeModeSciAction(Buttons keyId)

        {

            Core.Enums.Keys option;

            // Same lookup as the Fix case: a digit clears InModeSci and reports ModeSci, with that
            // digit as OptionKey.
            if (_bkDic.Value.TryGetValue(keyId, out option))

            {

                LogicalKey = Core.Enums.Keys.ModeSci;

                OptionKey = option;

                InModeSci = false;

                return true;

            }

            return false;

        }



        private void SetBinary()

        {

            // Clearing the whole group first leaves exactly one base flag true afterwards.
            this.ResetBaseNumber();

            this.InBinary = true;

        }



        private void SetOctal()

        {

            this.ResetBaseNumber();

            this.InOctal = true;

        }



        private void SetDecimal()

        {

            this.ResetBaseNumber();

            this.InDecimal = true;

        }



        private void SetHexaDecimal()

        {

            this.ResetBaseNumber();

            this.InHexadecimal = true;

        }



        private void ResetBaseNumber()

        {

            this.InBinary = false;

            this.InOctal = false;

            this.InDecimal = false;

            this.InHexadecimal = false;

        }



        private void SetDegree()

        {

            // Clearing the group first leaves exactly one angle flag true afterwards.
            this.ResetAngle();

            this.InDegree = true;

        }



        private void SetRadian()

        {

            this.ResetAngle();

            this.InRadian = true;

        }



        private void SetGrade()

        {

            this.ResetAngle();

            this.InGrade = true;

        }



        private void ResetAngle()

        {

            this.InDegree = false;

            this.InRadian = false;

            this.InGrade = false;

        }



        private void SetNormal()

        {

        }



        // 内部的に保持する状態からアクセスするプロパティ

        public bool InInverseHyperbolic { get { return this.InInverse & this.InHyperbolic; } }

    }

}
