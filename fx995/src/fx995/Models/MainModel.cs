using System.Collections.Generic;

using System.Text;

using Core;

using Core.Enums;



namespace fx995.Models

{

    public class MainModel

    {

        bool _isMode;

        Core.Calculator _c;

        System.Lazy<OperationDictionary> _d;

        InputState _st;

        Core.Enums.Keys _prevKey;



        private const int BUTTON_QUEUE_CAPACITY = 128;

        private Queue<Enums.Buttons> _btnQueue = new Queue<Enums.Buttons>(BUTTON_QUEUE_CAPACITY);



        public bool IsInverse

        {

            get

            {

                return _st.InInverse;

            }

        }



        public Core.Numbers.IValue XRegisterValue

        {

            get

            {

                return _c.XRegisterDisplayValue;

            }

        }



        public Calculator Calculator { get { return _c; } }



        public int KakkoLevel

        {

            get

            {

                return _c.KRegisterCount;

            }

        }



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

            _c = new Calculator();

            _st = new InputState();



            _d = new System.Lazy<OperationDictionary>(

                () => new KeyModelGenerator().CreateOperationDictionary());

        }



        public Core.Enums.Keys PushKey(fx995.Enums.Buttons keyId)

        {

            AddQueue(keyId);

            _prevKey = pushKeyHandler(keyId);

            return _prevKey;

        }



        private Core.Enums.Keys pushKeyHandler(fx995.Enums.Buttons keyId)

        {

            if (_st.SetKey(keyId))

            {

                if (_st.LogicalKey != Core.Enums.Keys.None)

                {

                    _c.Input(_st.LogicalKey, _st.OptionKey);

                    return _st.LogicalKey;

                }

                else

                {

                    return Core.Enums.Keys.None;

                }

            }



            var percentFixup = (_prevKey == Core.Enums.Keys.Percent) &&

                (keyId == Enums.Buttons.Add || keyId == Enums.Buttons.Subtract);



            var key = OperationDictionary.CreateKey2(keyId, CalcState.BaseNumber, IsInverse, _isMode,

                _st.InHyperbolic, CalcState.IsSD, percentFixup);



            Core.Enums.Keys retKey;

            if (this._d.Value.TryGetValue(key, out retKey))

            {

                _isMode = false;

                _st.InInverse = false;

                _st.InHyperbolic = false;

            }

            else

            {

                retKey = Core.Enums.Keys.None;

            }



            if (keyId == Enums.Buttons.Inverse)

            {

                _st.InInverse = !_st.InInverse;

                _isMode = false;

                return retKey;

            }



            if (keyId == Enums.Buttons.Mode)

            {

                _isMode = !_isMode;

                _st.InInverse = false;

                _st.InHyperbolic = false;

                return retKey;

            }



            if (keyId == Enums.Buttons.Hyperbolic && CalcState.BaseNumber == ModeBaseNumbers.Decimal)

            {

                _st.InHyperbolic = !_st.InHyperbolic;

                return retKey;

            }



            if (keyId == Enums.Buttons.Exp && retKey != Core.Enums.Keys.ConstPI && !this._numberKeys.Value.Contains(this._prevKey))

            {

                retKey = Core.Enums.Keys.Exp;

            }



            if (keyId == Enums.Buttons.Fraction &&

                CalcState.BaseNumber == ModeBaseNumbers.Decimal &&

                (!(_c.XRegisterDisplayValue is Core.Numbers.FractionValue)) &&

                (!(_c.XRegisterDisplayValue is Core.Numbers.DecimalValue)) &&

                (!this._trueNumberKeys.Value.Contains(this._prevKey)))

            {

                return Core.Enums.Keys.None;

            }



            _c.Input(retKey, Core.Enums.Keys.None);

            _st.InInverse = false;

            _isMode = false;



            return retKey;

        }



        private void AddQueue(Enums.Buttons btn)

        {

            if (_btnQueue.Count >= BUTTON_QUEUE_CAPACITY)

            {

                _btnQueue.Dequeue();

            }

            _btnQueue.Enqueue(btn);

        }



        public string GetButtonHistory()

        {

            var sb = new StringBuilder();

            while (_btnQueue.Count > 0)

            {

                var x = _btnQueue.Dequeue();

                sb.AppendFormat("{0},", x.ToString());

            }

            return sb.ToString();

        }

    }

}
