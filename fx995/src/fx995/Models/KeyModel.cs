/*
 * Describes one key-table entry: a physical button, the logical key it yields, and the conditions
 * under which that mapping applies. The conditions are the bases, the SD mode, and whether the
 * press follows Inverse, Mode, Hyperbolic or Percent. OperationDictionary.AddKeyModel expands each
 * model into lookup entries.
 */
using fx995.Enums;

using Core;

using Core.Enums;



namespace fx995.Models

{
    public struct KeyModel

    {

        Buttons _phisicalKey;

        public Buttons PhisicalKey

        {

            get { return _phisicalKey; }

            private set { _phisicalKey = value; }

        }



        Core.Enums.Keys _logicalKey;

        public Core.Enums.Keys LogicalKey

        {

            get { return _logicalKey; }

            private set { _logicalKey = value; }

        }



        public KeyModel(Buttons phisicalKey, Core.Enums.Keys logicalKey)

        {

            // Backing fields are assigned directly before the private setters run. The defaults
            // are ModeBaseNumbers.All and SdMode.Any with every "after" flag false, so callers set
            // only the conditions that differ.
            this._phisicalKey = default(Buttons);

            this._logicalKey = default(Core.Enums.Keys);

            this.PhisicalKey = phisicalKey;

            this.LogicalKey = logicalKey;



            this.BaseNumber = Core.Enums.ModeBaseNumbers.All;

            this.IsAfterInverse = false;

            this.IsAfterMode = false;

            this.IsAfterHyperbolic = false;

            this.SdModeKind = Core.Enums.SdMode.Any;

            this.IsAfterPercent = false;

        }



        public Core.Enums.ModeBaseNumbers BaseNumber;

        public bool IsAfterInverse;

        public bool IsAfterMode;

        public bool IsAfterHyperbolic;

        public SdMode SdModeKind;

        public bool IsAfterPercent;

    }

}
