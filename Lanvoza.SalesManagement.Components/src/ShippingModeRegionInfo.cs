/*
 * Immutable link between a shipping mode and a region, with an optional formula id. The
 * constructor fixes all three values, and the formula id may be null.
 */
using System;


namespace Lanvoza.SalesManagement.Components
{
    [Serializable]
    public class ShippingModeRegionInfo
    {
        int modeId;

        int regionId;

        int? formulaId;


        public ShippingModeRegionInfo(int modeId, int regionId, int? formulaId)
        {
            this.modeId = modeId;
            this.regionId = regionId;
            this.formulaId = formulaId;

        }


        public int ModeId
        {
            get { return modeId; }
        }

        public int RegionId
        {
            get { return regionId; }
        }
        public int? FormulaId
        {
            get { return formulaId; }
        }
    }
}
