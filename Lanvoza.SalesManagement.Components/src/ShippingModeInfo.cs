/*
 * Describes a shipping mode: base weight and price, an extra weight step and its price, region
 * groups and payment links. CalcFreight finds the city of a region through Sales.GetRegion and
 * counts the weight steps above Weight. It prices those steps with the first group that lists the
 * city, or with the mode's own prices when no group does. ModeGroup and ShippingPayments create
 * empty lists on first read.
 */
using System;
using System.Collections.Generic;


namespace Lanvoza.SalesManagement.Components
{
    [Serializable]
    public class ShippingModeInfo
    {
        private int modeId;

        private string name;

        private string description;

        private int weight;

        private int? addWeight;

        private decimal price;

        private decimal? addPrice;

        private int displaySequence;

        private string expressCompanyName;

        private string expressCompanyAbb;

        private IList<ShippingModeGroupInfo> modeGroup;

        private IList<ShippingPaymentInfo> shippingPayments;

        public int ModeId
        {
            get { return modeId; }
            set { modeId = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public int Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public int? AddWeight
        {
            get { return addWeight; }
            set { addWeight = value; }
        }

        public decimal Price
        {
            get { return price; }
            set { price = value; }
        }

        public decimal? AddPrice
        {
            get { return addPrice; }
            set { addPrice = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public string ExpressCompanyName
        {
            get { return expressCompanyName; }
            set { expressCompanyName = value; }
        }

        public string ExpressCompanyAbb
        {
            get { return expressCompanyAbb; }
            set { expressCompanyAbb = value; }
        }

        /// <summary>
        /// The getter never returns null: a null field, even one set through the setter, is
        /// replaced by a new empty list.
        /// </summary>
        public IList<ShippingModeGroupInfo> ModeGroup
        {
            get
            {
                if (modeGroup == null)
                {
                    modeGroup = new List<ShippingModeGroupInfo>();
                }

                return modeGroup;
            }
            set { modeGroup = value; }
        }

        public IList<ShippingPaymentInfo> ShippingPayments
        {
            get
            {
                if (shippingPayments == null)
                {
                    shippingPayments = new List<ShippingPaymentInfo>();
                }

                return shippingPayments;
            }
            set { shippingPayments = value; }
        }

        public int DisplaySequence
        {
            get { return displaySequence; }
            set { displaySequence = value; }
        }

        /// <summary>
        /// 运费
        /// </summary>
        /// <param name="regionId">地区id</param>
        /// <param name="totalWeight">总重量</param>
        public decimal CalcFreight(int regionId, int totalWeight)
        {
            decimal freight = 0;
            RegionInfo rInfo = null;
            int cityId = 0;
            int wei = totalWeight;
            // A region deeper than 1 uses the second Path entry as the city. For example, Path
            // "1,12,130" gives city 12. A missing or shallow region, or a second entry of 0,
            // leaves cityId at 0, and regionId is used instead.
            rInfo = Sales.GetRegion(regionId);
            if (rInfo != null && rInfo.Depth > 1)
            {
                string[] pathArr = rInfo.Path.Split(',');
                cityId = int.Parse(pathArr[1]);
            }

            if (cityId == 0)
            {
                cityId = regionId;
            }

            // Counts the AddWeight steps above Weight, rounded up. Example: Weight 1000, AddWeight
            // 500 and total 2200 leave 1200, which is not a multiple, so 1200/500+1 gives 3. A
            // total of 2000 leaves 1000, giving exactly 2. If AddWeight is null or not positive,
            // any excess counts as one step.
            int secondWeightCount = 1;
            // This guard keeps the divisions below from using a null or zero AddWeight.
            if (wei > this.Weight && this.AddWeight != null && this.AddWeight.Value > 0)
            {
                int w = wei - this.Weight;
                if (w % (this.AddWeight ?? 0) == 0 && this.AddWeight != null)
                {
                    secondWeightCount = (wei - this.Weight) / this.AddWeight.Value;
                }
                else
                {
                    secondWeightCount = (wei - this.Weight) / this.AddWeight.Value + 1;
                }
            }

            // Without groups the mode's own prices apply; a missing AddPrice adds nothing for the
            // weight above Weight. Example: Price 10 and AddPrice 4 with 3 steps give 22.
            if (this.ModeGroup == null || this.ModeGroup.Count == 0)
            {
                if (wei > this.Weight)
                {
                    freight = secondWeightCount * (this.AddPrice ?? 0) + this.Price;
                }
                else
                {
                    freight = this.Price;
                }
            }
            else
            {
                // Groups are scanned in list order. The first group whose regions contain the city
                // decides the price, so a city listed in two groups is priced by the earlier
                // group. The inner break leaves only the region loop, and the break below ends the
                // group scan.
                int? groupId = null;
                foreach (ShippingModeGroupInfo sg in this.ModeGroup)
                {

                    foreach (ShippingRegionInfo sr in sg.ModeRegions)
                    {
                        if (cityId == sr.RegionId)
                        {
                            groupId = sr.GroupId;
                            break;
                        }
                    }

                    if (groupId != null)
                    {
                        if (wei > this.Weight)
                        {
                            freight = secondWeightCount * sg.AddPrice + sg.Price;
                        }
                        else
                        {
                            freight = sg.Price;
                        }

                        break;
                    }
                }

                // No group lists the city, so the mode's own prices apply, as in the case with no
                // groups.
                if (groupId == null)
                {
                    if (wei > this.Weight)
                    {
                        freight = secondWeightCount * (this.AddPrice ?? 0) + this.Price;
                    }
                    else
                    {
                        freight = this.Price;
                    }
                }
            }

            return freight;
        }
    }
}
