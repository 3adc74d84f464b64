namespace Lanvoza.Common
{
    /// <summary>
    /// Codes 0 to 7 are explicit; NotSet is 0 and the default.
    /// </summary>
    public enum TradeTypes
    {
        NotSet = 0,
        SelfhelpInpour = 1,
        BackgroundAddmoney = 2,

        SaveAccount = 3,
        DrawAccount = 4,
        TakePercentage = 5,
        Consume = 6,

        DrawRequest = 7
    }
}
