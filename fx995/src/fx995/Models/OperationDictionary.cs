/*
 * Maps a string, built from a button and the context it is pressed in, to the logical key it
 * produces. AddKeyModel expands one KeyModel into an entry for each base flag it contains.
 * AddKeyDic then splits each of those by the SD flags, so one model can yield several entries. At
 * press time MainModel builds the same string with CreateKey2 to look the key up.
 */
using Core;

using Core.Enums;



namespace fx995.Models

{
    public class OperationDictionary : System.Collections.Generic.Dictionary<string, Core.Enums.Keys>

    {

        public static string CreateKey2(Enums.Buttons phisicalKey, ModeBaseNumbers baseNumber,

            bool isAfterInverse = false, bool isAfterMode = false,

            bool isAfterHyperbolic = false, bool isInSD = false, bool isAfterPercent = false)

        {

            // Joins the fields with dots. For example, CreateKey2(Buttons.Add,
            // ModeBaseNumbers.Decimal) gives "Add.Decimal.False.False.False.False.False", so the
            // argument order must match between building the table and looking keys up.
            return $"{phisicalKey}.{baseNumber}.{isAfterInverse}.{isAfterMode}.{isAfterHyperbolic}.{isInSD}.{isAfterPercent}";

        }



        public OperationDictionary(int capacity)

            : base(capacity)

        {

        }



        void AddKeyDic(Enums.Buttons phisicalKey, Core.Enums.Keys logicalKey,

            ModeBaseNumbers baseNumber, bool isAfterInverse, bool isAfterMode,

            bool isAfterHyperbolic, SdMode sdMode, bool isAfterPercent)

        {

            // 統計モードはOn

            if (sdMode.HasFlag(SdMode.IsSd))

            {

                // Each SD flag set in sdMode adds its own entry, keyed with isInSD true or false
                // to match CalcState.IsSD at lookup.
                var key = CreateKey2(phisicalKey, baseNumber, isAfterInverse, isAfterMode, isAfterHyperbolic, true, isAfterPercent);

                // Dictionary.Add throws on a duplicate key, so two models that overlap in button,
                // base, flags and SD state cannot both be added.
                this.Add(key, logicalKey);

            }

            // 統計モードはOff

            if (sdMode.HasFlag(SdMode.IsNotSd))

            {

                var key = CreateKey2(phisicalKey, baseNumber, isAfterInverse, isAfterMode, isAfterHyperbolic, false, isAfterPercent);

                this.Add(key, logicalKey);

            }

        }



        public void AddKeyModel(KeyModel km)

        {

            // 2進法

            if (km.BaseNumber.HasFlag(ModeBaseNumbers.Binary))

            {

                // Each base flag is tested separately, so a combined value such as
                // ModeBaseNumbers.All expands to one entry per base it includes.
                this.AddKeyDic(km.PhisicalKey, km.LogicalKey,

                    ModeBaseNumbers.Binary, km.IsAfterInverse,

                    km.IsAfterMode, km.IsAfterHyperbolic, km.SdModeKind, km.IsAfterPercent);

            }

            // 8進法

            if (km.BaseNumber.HasFlag(ModeBaseNumbers.Octal))

            {

                this.AddKeyDic(km.PhisicalKey, km.LogicalKey,

                    ModeBaseNumbers.Octal, km.IsAfterInverse,

                    km.IsAfterMode, km.IsAfterHyperbolic, km.SdModeKind, km.IsAfterPercent);

            }

            // 10進法

            if (km.BaseNumber.HasFlag(ModeBaseNumbers.Decimal))

            {

                this.AddKeyDic(km.PhisicalKey, km.LogicalKey,

                    ModeBaseNumbers.Decimal, km.IsAfterInverse,

                    km.IsAfterMode, km.IsAfterHyperbolic, km.SdModeKind, km.IsAfterPercent);

            }

            // 16進法

            if (km.BaseNumber.HasFlag(ModeBaseNumbers.Hexadecimal))

            {

                this.AddKeyDic(km.PhisicalKey, km.LogicalKey,

                    ModeBaseNumbers.Hexadecimal, km.IsAfterInverse,

                    km.IsAfterMode, km.IsAfterHyperbolic, km.SdModeKind, km.IsAfterPercent);

            }

        }



    }

}
