/*
 * Immutable link between a shipping mode, a region and an optional formula: the constructor fixes
 * all three values, and they are exposed through getters only.
 */
using System;

namespace Lanvoza.Common
{
    [Serializable]
    public class ShippingModeRegionInfo
    {
        private int modeId;
        private int regionId;
        private int? formulaId;

        public ShippingModeRegionInfo(int modeId, int regionId, int? formulaId)
        {
            this.modeId = modeId;
            this.regionId = regionId;
            this.formulaId = formulaId;
        }

        // 配送方式ID
        public int ModeId
        {
            get { return modeId; }
        }

        //配送区域ID
        public int RegionId
        {
            get { return regionId; }
        }

        /// <summary>
        /// Null when no formula ID was supplied.
        /// </summary>
        public int? FormulaId
        {
            get { return formulaId; }
        }

    }
}
