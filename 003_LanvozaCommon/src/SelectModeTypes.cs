namespace Lanvoza.Common
{
    /// <summary>
    /// DropDownList is 1 and SingleButton 2; 0 is undefined.
    /// </summary>
    public enum SelectModeTypes
    {
        DropDownList = 1,
        SingleButton
    }
}
