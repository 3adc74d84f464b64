/*
 * Serializable holder for one group of regions on a shipping mode: a comma-joined id string, a
 * display name string, a price and an add price. Being serializable lets ShippingModesView keep a
 * list of it in ViewState.
 */
using System;

[Serializable]
public class Region
{
    private string regionsId;
    private string regions;
    private decimal regionPrice;
    private decimal regionAddPrice;
    public string Regions
    {
        get { return regions; }
        set { regions = value; }
    }

    public string RegionsId
    {
        get { return regionsId; }
        set { regionsId = value; }
    }

    public decimal RegionPrice
    {
        get { return regionPrice; }
        set { regionPrice = value; }
    }

    public decimal RegionAddPrice
    {
        get { return regionAddPrice; }
        set { regionAddPrice = value; }
    }
}
