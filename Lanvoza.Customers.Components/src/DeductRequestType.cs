namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 提成类型，取值同 Lanvoza.Common.DeductRequestType（提成记录按它存）：None 为 0，表示不限类型；
    /// 1 为代理商的提成，2 为推荐人的提成
    /// </summary>
    public enum DeductRequestType
    {
        None = 0,
        Agency = 1,
        Referral = 2,
        RCommission = Referral,
        Deduct = Referral,
        Extraction = Agency
    }
}
