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

            if (sdMode.HasFlag(SdMode.On))

            {

                var key = CreateKey2(phisicalKey, baseNumber, isAfterInverse, isAfterMode, isAfterHyperbolic, true, isAfterPercent);

                this.Add(key, logicalKey);

            }

            // 統計モードはOff

            if (sdMode.HasFlag(SdMode.Off))

            {

                var key = CreateKey2(phisicalKey, baseNumber, isAfterInverse, isAfterMode, isAfterHyperbolic, false, isAfterPercent);

                this.Add(key, logicalKey);

            }

        }



        public void AddKeyModel(KeyModel km)

        {

            // 2進法

            if (km.BaseNumber.HasFlag(ModeBaseNumbers.Bin))

            {

                this.AddKeyDic(km.PhisicalKey, km.LogicalKey,

                    ModeBaseNumbers.Bin, km.IsAfterInverse,

                    km.IsAfterMode, km.IsAfterHyperbolic, km.SdModeKind, km.IsAfterPercent);

            }

            // 8進法

            if (km.BaseNumber.HasFlag(ModeBaseNumbers.Oct))

            {

                this.AddKeyDic(km.PhisicalKey, km.LogicalKey,

                    ModeBaseNumbers.Oct, km.IsAfterInverse,

                    km.IsAfterMode, km.IsAfterHyperbolic, km.SdModeKind, km.IsAfterPercent);

            }

            // 10進法

            if (km.BaseNumber.HasFlag(ModeBaseNumbers.Dec))

            {

                this.AddKeyDic(km.PhisicalKey, km.LogicalKey,

                    ModeBaseNumbers.Dec, km.IsAfterInverse,

                    km.IsAfterMode, km.IsAfterHyperbolic, km.SdModeKind, km.IsAfterPercent);

            }

            // 16進法

            if (km.BaseNumber.HasFlag(ModeBaseNumbers.Hex))

            {

                this.AddKeyDic(km.PhisicalKey, km.LogicalKey,

                    ModeBaseNumbers.Hex, km.IsAfterInverse,

                    km.IsAfterMode, km.IsAfterHyperbolic, km.SdModeKind, km.IsAfterPercent);

            }

        }



    }

}
