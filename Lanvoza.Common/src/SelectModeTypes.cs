/*
 * Selection control modes starting at 1; ListboxList shares SingleButton's value, 2.
 */
namespace Lanvoza.Common
{
    public enum SelectModeTypes
    {
        DropDownList = 1,
        SingleButton,
        /// <summary>
        /// 单选按钮（同 SingleButton）
        /// </summary>
        ListboxList = SingleButton
    }
}
