/*
 * Runs a key-driven calculator. Each key given to Input passes through a fixed chain of handlers,
 * and the first handler that claims it wins; keys no handler claims are pushed into the X entry
 * register. Pending left operands are kept as value/operator pairs on the L stack. Each open
 * parenthesis parks the current L on the K stack and starts a fresh one. Operator keys use
 * precedence to decide whether to record themselves on X or fold L into X through DoCalc. Angle,
 * base and display modes live in the static CalcState, so all instances share them.
 */
using System;
using System.Collections.Generic;
using Core.Enums;
using Core.Funcs;
using Core.Numbers;
using Core.Registers;

namespace Core
{
    /// <summary>
    /// 計算機本体
    /// </summary>
    public class Calculator
    {
        /// <summary>
        /// X Register
        /// </summary>
        XRegister X = new XRegister();

        /// <summary>
        /// M Register
        /// </summary>
        MRegister M = new MRegister();

        /// <summary>
        /// L Register
        /// </summary>
        LRegister L = new LRegister();

        /// <summary>
        /// Saved outer L registers, one per open parenthesis. KakkoOpen pushes the current L here,
        /// and KakkoClose or = pops it back, so K.Count is the nesting depth.
        /// </summary>
        Stack<LRegister> K = new Stack<LRegister>();

        /// <summary>
        /// Statistics data. DataInsert and DataDelete fill and empty it; Sac, On and switching into
        /// binary, octal or hex clear it.
        /// </summary>
        StandardDeviation SD = new StandardDeviation();

        /// <summary>
        /// Used only by the Random key.
        /// </summary>
        Random rnd = new Random();

        public IValue XRegisterDisplayValue
        {
            get
            {
                return X.GetDisplayValue();
            }
        }

        /// <summary>
        /// double.Epsilon is the smallest positive double, so any non-zero memory value counts as
        /// present.
        /// </summary>
        public bool HasMemory
        {
            get
            {
                // 大雑把に判定する
                return Math.Abs(M.GetValue().Value) > double.Epsilon;
            }
        }

        /// <summary>
        /// Pressing the same + − × ÷ key, or +% or −%, twice in a row turns this on or off. While
        /// it is on, = reuses the stored operand and operator, and % swaps operand roles for ÷, +
        /// and −.
        /// </summary>
        public bool IsConstantCalc;     // 定数計算 Mode
        public int KRegisterCount 
        {
            get
            {
                return K.Count;
            }
        }

        /// <summary>
        /// パーセント演算用の100
        /// </summary>
        DecimalValue Handred = new DecimalValue() { Value = 100 };

        /// <summary>
        /// Last key given to Input. PercentKey uses it to spot the key after %, and ConstantCalcKey
        /// uses it to spot a repeated operator.
        /// </summary>
        Keys PrevOperation;

        public Calculator()
        {
            
        }

        /// <summary>
        /// 入力キーの処理
        /// </summary>
        /// <param name="key"></param>
        public void Input(Keys key, Keys option = Keys.None)
        {
            InputProc(key, option);
            // Recorded only after processing, so the handlers see the key before this one.
            PrevOperation = key;
        }

        /// <summary>
        /// 入力処理本体
        /// </summary>
        /// <param name="key"></param>
        private void InputProc(Keys key, Keys option)
        {
            // Handlers are tried in this order and stop at the first that returns true. PercentKey
            // never claims a key but must run first, to drop the entry % left on L.
            // ConstantCalcKey must come before OperationKey so that a repeated operator toggles
            // constant mode instead of being applied.
            var isProcessd = false
                || PercentKey(key)
                || ModeKey(key, option)
                || ClearKey(key)
                || FractionKey(key)
                || FunctionKey(key)
                || ConstantKey(key)
                || MemoryKey(key)
                || RegisterKey(key)
                || SDKey(key)
                || ConstantCalcKey(key)
                || KakkoKey(key)
                || OperationKey(key)
            ;

            if (isProcessd) return;

            // Sign change edits the entry already in X, so no operand is moved to L.
            if (key == Keys.SignChange)
            {
                X.Push(key);
            }
            else
            {
                // When X already carries an operator (e.g. after 2 +), the entry so far becomes an
                // L operand. X is then cleared so the new key starts the second operand.
                if (X.HasOperation)
                {
                    L.PushValue(X.GetValueOperation());
                    X.Clear();
                }
                X.Push(key);
            }
        }

        /// <summary>
        /// Cleans up after %. OperationPercent may leave the base operand on L with no operator,
        /// and that entry is popped here. The pop is skipped when constant mode keeps it for reuse
        /// or when the new key continues with +% or −%. Always returns false, so the key is still
        /// processed.
        /// </summary>
        private bool PercentKey(Keys key)
        {
            if (PrevOperation != Keys.Percent)
            {
                return false;
            }

            if (IsConstantCalc)
            {
                return false;
            }

            if (key == Keys.PercentAdd || key == Keys.PercentSubtract)
            {
                return false;
            }

            if (L.Count > 0)
            {
                L.Pop();
            }

            return false;
        }

        /// <summary>
        /// CalcState変更系処理
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool ModeKey(Keys key, Keys option)
        {
            switch (key)
            {
                case Keys.ModeSD:
                    CalcState.IsSD = !CalcState.IsSD;
                    return true;
                case Keys.ModeBinary:
                    // Switching into binary, octal or hex replaces X by GetValueAsNumberRoundDown
                    // of its value, but only when no operation is pending. It also leaves
                    // statistics mode and discards its data.
                    if (CalcState.BaseNumber == ModeBaseNumbers.Binary)
                    {
                        // 何もしない
                    }
                    else
                    {
                        if (!X.HasOperation)
                        {
                            X.SetValue(X.GetValueAsNumberRoundDown().Value);
                        }
                        CalcState.IsSD = false;
                        SD.Clear();
                        CalcState.BaseNumber = ModeBaseNumbers.Binary;
                    }
                    return true;
                case Keys.ModeDecimal:
                    if (CalcState.BaseNumber == ModeBaseNumbers.Decimal)
                    {
                        // 何もしない
                    }
                    else
                    {
                        // Returning to decimal uses GetValueAsNumber, without round-down.
                        // Statistics mode and data are left as they are.
                        if (!X.HasOperation)
                        {
                            X.SetValue(X.GetValueAsNumber().Value);
                        }
                        CalcState.BaseNumber = ModeBaseNumbers.Decimal;
                    }
                    return true;
                case Keys.ModeOctal:
                    if (CalcState.BaseNumber == ModeBaseNumbers.Octal)
                    {
                        // 何もしない
                    }
                    else
                    {
                        if (!X.HasOperation)
                        {
                            X.SetValue(X.GetValueAsNumberRoundDown().Value);
                        }
                        CalcState.IsSD = false;
                        SD.Clear();
                        CalcState.BaseNumber = ModeBaseNumbers.Octal;
                    }
                    return true;
                case Keys.ModeHexa:
                    if (CalcState.BaseNumber == ModeBaseNumbers.Hexadecimal)
                    {
                        // 何もしない
                    }
                    else
                    {
                        if (!X.HasOperation)
                        {
                            X.SetValue(X.GetValueAsNumberRoundDown().Value);
                        }
                        CalcState.IsSD = false;
                        SD.Clear();
                        CalcState.BaseNumber = ModeBaseNumbers.Hexadecimal;
                    }
                    return true;
                case Keys.ModeDegree:
                    CalcState.Angle = ModeAngles.Degree;
                    return true;
                case Keys.ModeRadian:
                    CalcState.Angle = ModeAngles.Radian;
                    return true;
                case Keys.ModeGrade:
                    CalcState.Angle = ModeAngles.Grade;
                    return true;
                case Keys.ModeFix:
                    CalcState.Digit = ModeDigits.Fix;
                    // Key2Number renders the option key as text, and int.Parse throws
                    // FormatException if that text is not an integer.
                    CalcState.DisplayDigit = int.Parse(XRegister.Key2Number(new[] { option }));
                    return true;
                case Keys.ModeSci:
                    CalcState.Digit = ModeDigits.Sci;
                    CalcState.DisplayDigit = int.Parse(XRegister.Key2Number(new[] { option }));
                    return true;
                case Keys.ModeReset:
                    CalcState.Digit = ModeDigits.None;
                    CalcState.DisplayDigit = 0;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Clear系処理
        /// </summary>
        /// <param name="key"></param>
        private bool ClearKey(Keys key)
        {
            switch (key)
            {
                // AC drops the entry, all pending operands and all parenthesis levels, but keeps
                // memory, statistics data and modes.
                case Keys.Ac:
                    X.Clear();
                    L.Clear();
                    K.Clear();
                    CalcClear();
                    return true;
                // SAC clears the statistics data and the entry but leaves L and K untouched.
                case Keys.Sac:
                    SD.Clear();
                    X.Clear();
                    CalcClear();
                    return true;
                case Keys.C:
                    X.Clear();
                    return true;
                // Power-on resets everything: memory, statistics, and the angle, base and
                // statistics modes.
                case Keys.On:
                    X.Clear();
                    L.Clear();
                    K.Clear();
                    M.Clear();
                    SD.Clear();
                    ModeClear();
                    CalcClear();
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Mode関連Clear処理
        /// </summary>
        private void ModeClear()
        {
            CalcState.Angle = ModeAngles.Degree;
            CalcState.BaseNumber = ModeBaseNumbers.Decimal;
            CalcState.Digit = ModeDigits.None;
            CalcState.IsSD = false;
        }

        /// <summary>
        /// Calc関連Clear
        /// </summary>
        private void CalcClear()
        {
            IsConstantCalc = false;
            PrevOperation = Keys.None;
        }

        /// <summary>
        /// 定数計算モード制御
        /// </summary>
        /// <param name="key"></param>
        private bool ConstantCalcKey(Keys key)
        {
            // The range check relies on Add through Divide being declared consecutively in Keys.
            if (Keys.Add <= key && key <= Keys.Divide || key == Keys.PercentAdd || key == Keys.PercentSubtract)
            {
                // The same operator twice (e.g. 3 − −) toggles constant mode, and turning it off
                // drops the stored operand. The key is consumed either way.
                if (PrevOperation == key)
                {
                    IsConstantCalc = !IsConstantCalc;

                    if (!IsConstantCalc)
                    {
                        L.Clear();
                    }

                    return true;
                }
                else
                {
                    // A different operator in constant mode at top level ends the mode and drops
                    // the stored constant. It then returns false so OperationKey applies the key
                    // normally.
                    if (IsConstantCalc && K.Count == 0)
                    {
                        IsConstantCalc = false;
                        L.Clear();
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// （）制御
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool KakkoKey(Keys key)
        {
            if (key == Keys.KakkoOpen || key == Keys.KakkoClose)
            {
                if (key == Keys.KakkoClose)
                {
                    var hasData = true;

                    // Evaluates the innermost group. The lambda lets DoCalc pop and apply entries
                    // until L is empty or its top is a KakkoOpen marker; the marker is removed
                    // without being applied, since DoOperation rejects it. Once L is empty,
                    // hasData stays false.
                    var newValue = DoCalc(() =>
                    {
                        hasData &= 0 != L.Count;

                        if (hasData)
                        {
                            if (L.Peek().Operation == Keys.KakkoOpen)
                            {
                                L.Pop();
                                hasData = false;
                            }
                            else
                            {
                                hasData = true;
                            }
                        }

                        return hasData;
                    });

                    // Restores the enclosing level's L; with no saved level, the current L stays.
                    if (K.Count > 0)
                    {
                        L = K.Pop();
                    }

                    X.SetValue(newValue);

                    return true;
                }

                if (key == Keys.KakkoOpen)
                {
                    // A pending left operand and operator, such as the 2 × of 2 × (, are saved on
                    // the current L before that L is parked on K. An untouched X (null value, no
                    // operation) adds nothing.
                    var valueOperation = X.GetValueOperation();
                    if (!(valueOperation.Value == null && valueOperation.Operation == Keys.None))
                    {
                        L.PushValue(valueOperation);
                    }

                    K.Push(L);
                    L = new LRegister();
                    X.Clear();

                    return true;
                }

                throw new NotSupportedException("ここを通過するはずはない");
            }

            return false;
        }

        /// <summary>
        /// イコール処理
        /// </summary>
        private void OperationEqual()
        {
            // In constant mode, = repeats the stored operand and operator against X instead of
            // simply consuming L.
            if (IsConstantCalc)
            {
                OperationEqualConstant();
                return;
            }

            OperationEqualNormal();
        }

        /// <summary>
        /// Example: 3 − − 10 = gives 10 − 3 = 7. After the repeated −, entering 10 pushes (3,
        /// Subtract) to L. Swap then puts 10 into that entry and 3 into X, so DoCalc computes 10 −
        /// 3. The original (3, Subtract) is pushed back, so a further = gives 7 − 3 = 4.
        /// </summary>
        private void OperationEqualConstant()
        {
            if (L.Count == 0)
            {
                L.PushValue(X.GetValueOperation());
            }

            var isLoop = true;

            while (isLoop)
            {
                var vo = L.Peek();

                Swap();

                var newValue = DoCalc(() => 0 < L.Count);

                X.SetValue(newValue);

                L.Push(vo);

                // Each saved parenthesis level is evaluated the same way, so = also closes open
                // parentheses.
                if (K.Count > 0)
                {
                    L = K.Pop();
                }
                else
                {
                    isLoop = false;
                }
            }
        }

        /// <summary>
        /// Example: 2 + 3 × 4 = leaves L holding (2, Add) and (3, Multiply) with X = 4. DoCalc pops
        /// 3 × 4 = 12, then 2 + 12 = 14. Each saved K level is then folded in turn, closing any
        /// open parentheses.
        /// </summary>
        private void OperationEqualNormal()
        {
            // With nothing pending, X's own value and operator become the single entry, which is
            // then folded against X's value.
            if (L.Count == 0)
            {
                L.PushValue(X.GetValueOperation());
            }

            if (L.Count > 0)
            {
                // A pending rectangular/polar conversion is completed instead of evaluated, and it
                // does not unwind K levels.
                switch (L.Peek().Operation)
                {
                    case Keys.Rectanguler2Polar:
                        Rect2Polar();
                        return;
                    case Keys.Polar2Rectanguler:
                        Polar2Rect();
                        return;
                }
            }

            var isLoop = true;

            while (isLoop)
            {
                var newValue = DoCalc(() => 0 < L.Count);

                X.SetValue(newValue);

                if (K.Count > 0)
                {
                    L = K.Pop();
                }
                else
                {
                    isLoop = false;
                }
            }
        }

        /// <summary>
        /// パーセント演算処理
        /// </summary>
        /// <param name="key"></param>
        private void OperationPercent(Keys key)
        {
            var vo = L.Count > 0 ? L.Peek() : new ValueOperation();

            var bsKey = key;
            // Plain % takes its meaning from the pending operator. For 200 × 15 %, bsKey is
            // Multiply and the result is 200 × 15 / 100 = 30. +% and −% are used as given.
            if (key == Keys.Percent) bsKey = vo.Operation;

            // Every L entry at this level is popped and combined, so the percent ends the
            // expression here.
            var newValue = DoPercentCalc(bsKey, () => 0 < L.Count);

            X.SetValue(newValue);

            // vo is the object DoPercentCalc already popped. Outside constant mode its operator is
            // cleared, so if it is pushed back it is a bare operand.
            if (!IsConstantCalc)
            {
                vo.Operation = Keys.None;
            }

            // Plain % puts the base operand (200 in the example) back on L. PercentKey removes it
            // on the next key unless that key is +% or −%, or constant mode is on.
            if (key == Keys.Percent && vo.Value != null)
            {
                L.Push(vo);
            }
        }

        /// <summary>
        /// 演算処理
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool OperationKey(Keys key)
        {
            // The ranges rely on the declaration order of Keys.
            var isEnoughOperation = false
                || (Keys.Add <= key && key <= Keys.Divide)
                || (Keys.And <= key && key <= Keys.Xor)
                || key == Keys.Equal
                || key == Keys.Percent
                || key == Keys.PercentAdd
                || key == Keys.PercentSubtract
                || (Keys.HourMinuteSecond == key)
                || (Keys.Rectanguler2Polar <= key && key <= Keys.XPowerReciprocalY)
                || key == Keys.Permutation || key == Keys.Combination
                ;

            if (!isEnoughOperation) return false;

            if (SetConstantCalcMode(key)) return true;

            if (key == Keys.Equal)
            {
                OperationEqual();
                return true;
            }

            if (key == Keys.Percent || key == Keys.PercentAdd || key == Keys.PercentSubtract)
            {
                OperationPercent(key);
                return true;
            }

            // This is the first operator of an expression or of a parenthesis group, with no left
            // operand on L to combine. X only records the operator, and the operand moves to L
            // when the next entry starts.
            if (L.Count == 0 || L.Peek().Operation == Keys.KakkoOpen)
            {
                X.SetOperation(key);
                return true;
            }

            var vo = L.Peek();

            // True when the pending operator on L is + or −, or there is none, so it binds weaker
            // than the deferred group below.
            var isPenddingOperation = false
                || vo.Operation == Keys.Add
                || vo.Operation == Keys.Subtract
                || vo.Operation == Keys.None
                ;

            // Operators that bind tighter than + and −; they wait for their right operand instead
            // of evaluating a pending + or −.
            var isDefferredOperation = false
                || key == Keys.Multiply
                || key == Keys.Divide
                || key == Keys.XPowerY
                || key == Keys.XPowerReciprocalY
                || key == Keys.Combination
                || key == Keys.Permutation
                || key == Keys.Rectanguler2Polar
                || key == Keys.Polar2Rectanguler
                ;

            // + and − evaluate everything pending, down to the nearest parenthesis marker.
            var isProcessNow = false
                || key == Keys.Add
                || key == Keys.Subtract
                ;

            if (key == Keys.HourMinuteSecond)
            {
                // Consecutive degree/minute/second entries are folded first, e.g. 12 ° 30 ° gives
                // 12.5.
                var newValue = DoCalc(() => 0 < L.Count && L.Peek().Operation == Keys.HourMinuteSecond);

                X.SetValue(newValue);
                X.SetOperation(key);

                return true;
            }

            // Example: 2 + 3 × must wait for the right operand of ×, so × is only recorded on X.
            if (isPenddingOperation && isDefferredOperation)
            {
                X.SetOperation(key);
                return true;
            }

            if (isProcessNow)
            {
                // Example: for 1 + 2 × 3 +, this pops 2 × 3 = 6, then 1 + 6 = 7, and leaves +
                // pending.
                var newValue = DoCalc(() => 0 < L.Count && L.Peek().Operation != Keys.KakkoOpen);

                X.SetValue(newValue);
                X.SetOperation(key);

                return true;
            }

            // Powers never evaluate what is pending, so chained powers group from the right. For 2
            // x^y 3 x^y 2 =, the result is 2^(3^2) = 512.
            if (key == Keys.XPowerY || key == Keys.XPowerReciprocalY)
            {
                X.SetOperation(key);
                return true;
            }

            IValue nv;
            var isFirst = true;

            // 上記以外は以前の演算子に依存した値を返す
            nv = DoCalc(() =>
            {
                if (isFirst)
                {
                    isFirst = false;
                    return true;
                }
                return false;
            });

            X.SetValue(nv);
            X.SetOperation(key);
            return true;
        }

        /// <summary>
        /// 定数演算モードか？
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool SetConstantCalcMode(Keys key)
        {
            // Acts only at top level, with no open parentheses. A + − × ÷ while constant mode is
            // on ends the mode and records the new operation on X without computing.
            if (!IsConstantCalc) return false;
            if (K.Count > 0) return false;

            if (Keys.Add <= key && key <= Keys.Divide)
            {
                IsConstantCalc = false;
                X.SetOperation(key);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Lレジスタの値に対しXレジスタの値をもとに演算を行う
        /// 
        /// 演算を進める条件はloopConditionに頼る
        /// </summary>
        /// <param name="loopCondition"></param>
        /// <returns></returns>
        private IValue DoCalc(Func<bool> loopCondition)
        {
            // Right fold: X's value is the rightmost operand, and each popped entry is the left
            // operand of its own operator, so the most recent entries combine first. The caller's
            // loopCondition is checked before every pop. It must turn false before L is empty and
            // before a KakkoOpen entry would be applied.
            var y = X.GetValue();
            while (loopCondition())
            {
                var vo = L.Pop();
                y = DoOperation(vo.Value, vo.Operation, y);
            }

            return y;
        }

        private IValue DoPercentCalc(Keys key, Func<bool> loopCondition)
        {
            // Same fold as DoCalc, but every entry is combined with the single key given instead
            // of its own operator.
            var y = X.GetValue();
            while (loopCondition())
            {
                var vo = L.Pop();
                y = DoPercentOperation(vo.Value, key, y);
            }

            return y;
        }

        /// <summary>
        /// 演算
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="key"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        private IValue DoOperation(IValue v1, Keys key, IValue v2)
        {
            // An entry with no value and no operator is passed over, returning v2 unchanged.
            if (v1 == null && key == Keys.None) return v2;

            switch (key)
            {
                case Keys.Add:
                    return v1.Add(v2);
                case Keys.Subtract:
                    return v1.Subtract(v2);
                case Keys.Multiply:
                    return v1.Multiply(v2);
                case Keys.Divide:
                    return v1.Divide(v2);
                // Parenthesis markers must be stopped by the caller's loop condition and never
                // applied.
                case Keys.KakkoOpen:
                    throw new NotImplementedException();
                case Keys.And:
                case Keys.Or:
                case Keys.Xor:
                    return DoLogicalOperation(v1, key, v2);
                case Keys.HourMinuteSecond:
                    return DoSixtyOperation(v1, key, v2);
                case Keys.XPowerY:
                    return v1.XPowerY(v2);
                case Keys.XPowerReciprocalY:
                    // x^(1/y), the y-th root: x = 8 with y = 3 gives 2.
                    return v1.XPowerY(FuncUtil.Reciprocal(v2));
                case Keys.Permutation:
                    return Opes.OpeUtil.Permutation(v1, v2);
                case Keys.Combination:
                    return Opes.OpeUtil.Combination(v1, v2);
                default:
                    throw new NotImplementedException(string.Format("v1:{0}, key:{1}, v2:{2}", v1.Value, key.ToString(), v2.ToString()));
            }

        }

        private IValue DoPercentOperation(IValue v1, Keys key, IValue v2)
        {
            // In constant mode the operand roles swap for ÷, + and −, so the stored v1 becomes the
            // base that divides.
            var dividor = IsConstantCalc ? v2 : v1;
            var dividee = IsConstantCalc ? v1 : v2;

            switch (key)
            {
                case Keys.Multiply:
                    // 200 × 15 % gives 200 × 0.15 = 30.
                    return v1.Multiply(v2.Divide(Handred));
                case Keys.PercentAdd:
                    // +% and −% add or subtract the two values directly.
                    return v1.Add(v2);
                case Keys.PercentSubtract:
                    return v1.Subtract(v2);
                case Keys.Divide:
                    // Outside constant mode, 30 ÷ 200 % gives 30 / 200 × 100 = 15.
                    return dividor.Divide(dividee).Multiply(Handred);
                case Keys.Add:
                    // Outside constant mode, 50 + 200 % gives (50 + 200) / 200 × 100 = 125.
                    return dividor.Add(dividee).Divide(dividee).Multiply(Handred);
                case Keys.Subtract:
                    // Outside constant mode, 250 − 200 % gives (250 − 200) / 200 × 100 = 25.
                    return dividor.Subtract(dividee).Divide(dividee).Multiply(Handred);
                default:
                    throw new NotImplementedException(string.Format("{0} の実装が必要", key.ToString()));
            }

        }

        /// <summary>
        /// 論理演算処理
        /// </summary>
        /// <param name="key"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        private IValue DoLogicalOperation(IValue v1, Keys key, IValue v2)
        {
            // Both operands must be DecimalValue instances, because the as cast gives null for any
            // other IValue.
            var dv1 = v1 as DecimalValue;
            var dv2 = v2 as DecimalValue;

            switch (key)
            {
                case Keys.And:
                    return dv1.And(dv2);
                case Keys.Or:
                    return dv1.Or(dv2);
                case Keys.Xor:
                    return dv1.Xor(dv2);
            }

            throw new InvalidOperationException();
        }

        /// <summary>
        /// 分数関連処理
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool FractionKey(Keys key)
        {
            if (key != Keys.Fraction) return false;

            var displayValue = X.GetDisplayValue() as FractionValue;
            // On the first press, with no operand waiting on L and a fraction displayed, the
            // fraction is parked on L as a bare entry and X shows its decimal form.
            if ((L.Count == 0 ? null : L.Peek().Value) == null && displayValue != null)
            {
                L.Push(new ValueOperation()
                {
                    Value = displayValue,
                    Operation = Keys.None,
                });
                X.SetValue(displayValue.ToDecimalValue());
                return true;
            }

            var xdisplayValue = X.GetDisplayValue() as DecimalValue;
            // On the second press, the fraction is restored to X only when L holds exactly that
            // one bare fraction and X shows a decimal. This toggles the display back.
            var lvo = (L.Count == 1 ? L.Peek() : null);
            if (lvo == null) return false;

            if (lvo.Value is FractionValue && lvo.Operation == Keys.None && xdisplayValue != null)
            {
                var dv = L.Pop();
                X.SetValue(dv.Value);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Function系処理
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool FunctionKey(Keys key)
        {
            IValue newValue = null;
            // Unary functions act on X alone; pending operands on L are untouched.
            if (FuncDic.IsFunction(key))
            {
                var v = X.GetValue();
                newValue = FuncDic.DoFunction(key, v);
                X.SetValue(newValue);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 定数入力系処理
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool ConstantKey(Keys key)
        {
            double? constValue = null;
            if (key == Keys.Random)
            {
                // Next(1000) returns 0 to 999, so the value runs from 0.000 to 0.999 in steps of
                // 0.001.
                constValue = rnd.Next(1000) / 1000.0;
            }
            else
            {
                constValue = ConstantDic.GetConstantValue(key);
            }
            
            // A null result means the key is not a constant, so the handler chain continues.
            if (!constValue.HasValue) return false;

            // As with typed entries, a pending X operation moves to L first, so the constant
            // becomes the right operand (e.g. 2 × π).
            if (X.HasOperation)
            {
                L.PushValue(X.GetValueOperation());
            }

            X.Clear();
            X.SetValue(constValue.Value);

            return true;
        }

        /// <summary>
        /// メモリ系処理
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool MemoryKey(Keys key)
        {
            switch (key)
            {
                case Keys.MemoryIn:
                    M.Store(X.GetValue());
                    if (!X.HasOperation)
                    {
                        X.SetValue(X.GetValue());
                    }
                    return true;
                case Keys.MemoryPlus:
                    // M+ and M− first evaluate the expression as = does, then add the result to
                    // memory or subtract it.
                    OperationKey(Keys.Equal);
                    M.Add(X.GetValue());
                    return true;
                case Keys.MemoryMinus:
                    OperationKey(Keys.Equal);
                    M.Subtract(X.GetValue());
                    return true;
                case Keys.MemoryRecall:
                    // A pending operation moves to L, so the recalled value becomes its right
                    // operand.
                    if (X.HasOperation)
                    {
                        L.PushValue(X.GetValueOperation());
                    }
                    X.SetValue(M.GetValue());
                    return true;
                case Keys.X2M:
                    if (X.HasOperation)
                    {
                        L.PushValue(X.GetValueOperation());
                    }
                    // The old memory value and X's operator are captured before M is overwritten
                    // and X is reset. The operator is then put back on X.
                    var m = M.GetValue();
                    var op = X.GetValueOperation().Operation;
                    M.Store(X.GetValue());
                    X.SetValue(m);
                    X.SetOperation(op);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Lレジスタ操作系処理
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool RegisterKey(Keys key)
        {
            if (key == Keys.X2Y)
            {
                Swap();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Swaps X's value with the top L entry's value while the operator stays in the L slot. For
        /// example, L (6, Subtract) with X = 10 becomes L (10, Subtract) with X = 6, turning 6 − 10
        /// into 10 − 6. Does nothing when L is empty.
        /// </summary>
        private void Swap()
        {
            if (L.Count == 0)
            {
                return;
            }

            var vo = L.Pop();

            L.Push(new ValueOperation() { Value = X.GetValue(), Operation = vo.Operation });
            X.SetValue(vo.Value);
        }

        /// <summary>
        /// 直交座標系⇒極座標系
        /// </summary>
        private void Rect2Polar()
        {
            // x comes from the top L entry and y from X; both must be DecimalValue, or the casts
            // throw InvalidCastException. Afterwards X holds r and θ waits on L, where X2Y can
            // swap it into view.
            var x = (DecimalValue)L.Pop().Value;
            var y = (DecimalValue)X.GetValue();

            var polar = Converters.AngleConv.Rectangular2Polar(new Rectangular(x, y));

            var thvo = new ValueOperation() { Value = polar.Theta, Operation = Keys.None };
            L.PushValue(thvo);
            X.SetValue(polar.R);
        }

        /// <summary>
        /// 極座標系⇒直交座標系
        /// </summary>
        private void Polar2Rect()
        {
            // r comes from L and θ from X. Afterwards X holds the x coordinate and y is left on L.
            var r = (DecimalValue)L.Pop().Value;
            var theta = (DecimalValue)X.GetValue();

            var rect = Converters.AngleConv.Polar2Rectangular(new Polar(r.Value, theta));

            var yvo = new ValueOperation() { Value = rect.Y, Operation = Keys.None };
            L.PushValue(yvo);
            X.SetValue(rect.X);
        }

        /// <summary>
        /// 統計処理
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool SDKey(Keys key)
        {
            IValue newValue = null;

            switch (key)
            {
                case Keys.DataInsert:
                    {
                        // 5 × 3 DATA enters 5 three times: a pending Multiply entry makes X the
                        // repeat count (truncated by the int cast) and the entry's value the data.
                        // A count of zero or less adds nothing. Any other top entry is popped and
                        // discarded.
                        var mulv = 1;
                        var v = X.GetValue();
                        if (0 < L.Count)
                        {
                            var vo = L.Pop();
                            if (vo.Operation == Keys.Multiply)
                            {
                                mulv = (int)v.Value;
                                v = vo.Value;
                            }
                        }
                        for (var i = 0; i < mulv; i++)
                        {
                            SD.Add(v);
                        }
                        X.Clear();
                        X.SetValue(v);
                        return true;
                    }
                case Keys.DataDelete:
                    {
                        // Deletion mirrors DataInsert, so 5 × 3 DEL removes 5 three times.
                        var mulv = 1;
                        var v = X.GetValue();
                        if (0 < L.Count)
                        {
                            var vo = L.Pop();
                            if (vo.Operation == Keys.Multiply)
                            {
                                mulv = (int)v.Value;
                                v = vo.Value;
                            }
                        }
                        for (var i = 0; i < mulv; i++)
                        {
                            SD.Remove(v);
                        }
                        X.Clear();
                        X.SetValue(v);
                        return true;
                    }
                case Keys.SdSigma:
                    newValue = SD.SDofPopulation();
                    break;
                case Keys.SdSample:
                    newValue = SD.SDofSpecimen();
                    break;
                case Keys.SdAverage:
                    newValue = SD.Average();
                    break;
                case Keys.SdCount:
                    newValue = SD.DataCount();
                    break;
                case Keys.SdSum:
                    newValue = SD.Sum();
                    break;
                case Keys.SdSquareSum:
                    newValue = SD.SumOfSquares();
                    break;
                default:
                    return false;
            }

            // A pending operation moves to L, so the statistic becomes its right operand.
            if (X.HasOperation)
            {
                L.PushValue(X.GetValueOperation());
            }
            X.SetValue(newValue);
            return true;
        }

        /// <summary>
        /// 度分秒演算
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="key"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        private IValue DoSixtyOperation(IValue v1, Keys key, IValue v2)
        {
            DecimalValue retv = null;
            // v1 must be a DecimalValue, and its HasMinute flag tracks the position. Without the
            // flag, v2 counts as minutes (÷60) and the result is flagged; with it, v2 counts as
            // seconds (÷3600) and the flag is cleared. For 12 ° 30 ° 36 °, this gives 12.5, then
            // 12.5 + 36/3600 = 12.51.
            if ((v1 as DecimalValue).HasMinute)
            {
                retv = v1.Add(v2.Divide(new DecimalValue() { Value = 3600 })) as DecimalValue;
                retv.HasMinute = false;
            }
            else
            {
                retv = v1.Add(v2.Divide(new DecimalValue() { Value = 60 })) as DecimalValue;
                retv.HasMinute = true;
            }

            return retv;
        }
    }
}
