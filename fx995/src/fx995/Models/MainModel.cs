/*
 * Connects button presses to the calculator engine. PushKey logs each button in a bounded history
 * queue and offers it first to InputState. If InputState claims the button, its logical key, when
 * there is one, goes straight to the calculator. Otherwise the button is resolved through a lazily
 * built OperationDictionary, keyed on the current base, modifier flags, SD state and a percent
 * follow-up. The result is kept in _prevKey, which later presses read to decide Exp, Fraction and
 * percent handling.
 */
using System.Collections.Generic;

using System.Text;

using Core;

using Core.Enums;



namespace fx995.Models

{

    public class MainModel

    {

        /// <summary>
        /// This class's own Mode flag, used in dictionary keys; it is separate from
        /// InputState.InMode.
        /// </summary>
        bool _isMode;

        Core.Calculator _calculator;

        System.Lazy<OperationDictionary> _operationDictionary;

        InputState _inputState;

        Core.Enums.Keys _prevKey;



        private const int BUTTON_QUEUE_CAPACITY = 128;

        /// <summary>
        /// Holds the latest buttons, up to BUTTON_QUEUE_CAPACITY; AddQueue drops the oldest when
        /// the queue is full.
        /// </summary>
        private Queue<Enums.Buttons> _btnQueue = new Queue<Enums.Buttons>(BUTTON_QUEUE_CAPACITY);



        public bool IsInverse

        {

            get

            {

                return _inputState.InInverse;

            }

        }



        public Core.Numbers.IValue XRegisterValue

        {

            get

            {

                return _calculator.XRegisterDisplayValue;

            }

        }



        public Calculator Calculator { get { return _calculator; } }



        public int KakkoLevel

        {

            get

            {

                return _calculator.KRegisterCount;

            }

        }



        /// <summary>
        /// Keys that count as number entry when deciding how Exp behaves: the digits, hex letters
        /// A-F and sign change.
        /// </summary>
        System.Lazy<HashSet<Core.Enums.Keys>> _numberKeys = new System.Lazy<HashSet<Core.Enums.Keys>>(() =>

        {

                var ret = new HashSet<Core.Enums.Keys>();

                ret.Add(Core.Enums.Keys.Num0);

                ret.Add(Core.Enums.Keys.Num1);

                ret.Add(Core.Enums.Keys.Num2);

                ret.Add(Core.Enums.Keys.Num3);

                ret.Add(Core.Enums.Keys.Num4);

                ret.Add(Core.Enums.Keys.Num5);

                ret.Add(Core.Enums.Keys.Num6);

                ret.Add(Core.Enums.Keys.Num7);

                ret.Add(Core.Enums.Keys.Num8);

                ret.Add(Core.Enums.Keys.Num9);

                ret.UnionWith(new[] { Core.Enums.Keys.NumA, Core.Enums.Keys.NumB, Core.Enums.Keys.NumC, Core.Enums.Keys.NumD, Core.Enums.Keys.NumE, Core.Enums.Keys.NumF });

                ret.Add(Core.Enums.Keys.SignChange);

                return ret;

        });



        /// <summary>
        /// Only the ten decimal digits, used by the Fraction check.
        /// </summary>
        System.Lazy<HashSet<Core.Enums.Keys>> _trueNumberKeys = new System.Lazy<HashSet<Core.Enums.Keys>>(() =>

        {

            var ret = new HashSet<Core.Enums.Keys>();

            ret.Add(Core.Enums.Keys.Num0);

            ret.Add(Core.Enums.Keys.Num1);

            ret.Add(Core.Enums.Keys.Num2);

            ret.Add(Core.Enums.Keys.Num3);

            ret.Add(Core.Enums.Keys.Num4);

            ret.Add(Core.Enums.Keys.Num5);

            ret.Add(Core.Enums.Keys.Num6);

            ret.Add(Core.Enums.Keys.Num7);

            ret.Add(Core.Enums.Keys.Num8);

            ret.Add(Core.Enums.Keys.Num9);

            return ret;

        });



        public MainModel()

        {

            _calculator = new Calculator();

            _inputState = new InputState();



            // Built on the first dictionary lookup, so presses that InputState claims never
            // trigger the build.
            _operationDictionary = new System.Lazy<OperationDictionary>(

                () => new KeyModelGenerator().CreateOperationDictionary());

        }



        public Core.Enums.Keys PushKey(fx995.Enums.Buttons keyId)

        {

            AddQueue(keyId);

            // _prevKey is updated only after the handler runs, because the handler compares the
            // new button against the previous result.
            _prevKey = pushKeyHandler(keyId);

            return _prevKey;

        }



        private Core.Enums.Keys pushKeyHandler(fx995.Enums.Buttons keyId)

        {

            if (_inputState.SetKey(keyId))

            {

                // A claimed button with no logical key, such as a modifier toggle, changes state
                // only and never reaches the calculator.
                if (_inputState.LogicalKey != Core.Enums.Keys.None)

                {

                    _calculator.Input(_inputState.LogicalKey, _inputState.OptionKey);

                    return _inputState.LogicalKey;

                }

                else

                {

                    return Core.Enums.Keys.None;

                }

            }



            // Example: after a press that returned Percent, Add or Subtract is looked up under the
            // isAfterPercent variant of its key.
            var percentFixup = (_prevKey == Core.Enums.Keys.Percent) &&

                (keyId == Enums.Buttons.Add || keyId == Enums.Buttons.Subtract);



            var key = OperationDictionary.CreateKey2(keyId, CalcState.BaseNumber, IsInverse, _isMode,

                _inputState.InHyperbolic, CalcState.IsSD, percentFixup);



            Core.Enums.Keys retKey;

            // A hit consumes the pending Mode, Inverse and Hyperbolic modifiers. A miss yields
            // None, which is still passed to the calculator below unless an earlier branch
            // returns.
            if (this._operationDictionary.Value.TryGetValue(key, out retKey))

            {

                _isMode = false;

                _inputState.InInverse = false;

                _inputState.InHyperbolic = false;

            }

            else

            {

                retKey = Core.Enums.Keys.None;

            }



            if (keyId == Enums.Buttons.Inverse)

            {

                _inputState.InInverse = !_inputState.InInverse;

                _isMode = false;

                return retKey;

            }



            if (keyId == Enums.Buttons.Mode)

            {

                _isMode = !_isMode;

                _inputState.InInverse = false;

                _inputState.InHyperbolic = false;

                return retKey;

            }



            if (keyId == Enums.Buttons.Hyperbolic && CalcState.BaseNumber == ModeBaseNumbers.Decimal)

            {

                _inputState.InHyperbolic = !_inputState.InHyperbolic;

                return retKey;

            }



            // Exp becomes the plain Exp key unless the table gave ConstPI or the previous result
            // was a number key.
            if (keyId == Enums.Buttons.Exp && retKey != Core.Enums.Keys.ConstPI && !this._numberKeys.Value.Contains(this._prevKey))

            {

                retKey = Core.Enums.Keys.Exp;

            }



            // In decimal base, Fraction is dropped without calling the calculator when the display
            // holds neither a fraction nor a decimal value and the previous key was not a digit
            // 0-9.
            if (keyId == Enums.Buttons.Fraction &&

                CalcState.BaseNumber == ModeBaseNumbers.Decimal &&

                (!(_calculator.XRegisterDisplayValue is Core.Numbers.FractionValue)) &&

                (!(_calculator.XRegisterDisplayValue is Core.Numbers.DecimalValue)) &&

                (!this._trueNumberKeys.Value.Contains(this._prevKey)))

            {

                return Core.Enums.Keys.None;

            }



            _calculator.Input(retKey, Core.Enums.Keys.None);

            // Inverse and Mode are cleared after every key forwarded here, even after a table
            // miss.
            _inputState.InInverse = false;

            _isMode = false;



            return retKey;

        }



        private void AddQueue(Enums.Buttons btn)

        {

            // Discarding the oldest entry before adding keeps the history at 128 buttons.
            if (_btnQueue.Count >= BUTTON_QUEUE_CAPACITY)

            {

                _btnQueue.Dequeue();

            }

            _btnQueue.Enqueue(btn);

        }



        public string GetButtonHistory()

        {

            var sb = new StringBuilder();

            // Reading drains the queue, so each button appears in only one history string. Each
            // name ends with a comma, for example "Num1,Add,".
            while (_btnQueue.Count > 0)

            {

                var x = _btnQueue.Dequeue();

                sb.AppendFormat("{0},", x.ToString());

            }

            return sb.ToString();

        }

    }

}
