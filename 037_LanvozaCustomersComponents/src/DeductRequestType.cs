namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 提成类型；None 为 0，表示不限类型
    /// </summary>
    public enum DeductRequestType
    {
        None = 0,
        Agency = 1,
        Referral = 2,
        RCommission = 3,
        Deduct = 4,
        Extraction = 5
    }
}
