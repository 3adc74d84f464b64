/*
 * Lists the display modes of an advertising position. The integer values are what the data layer
 * stores in and filters on the ShowType column.
 */
namespace Lanvoza.StoreManagement.Components
{
    /// <summary>
    /// 广告位的显示方式；AdminGift（0）在查询中表示不限显示方式，Html 与 HTML 同值
    /// </summary>
    public enum AdvPositionType
    {
        AdminGift = 0,
        Vertical = 1,
        Horizontal = 2,
        AdRotator = 3,
        FrashUpdate = 4,
        Html = 5,
        HTML = Html,
        Images = 6,
        ImagesJquery = 7,
        FlashJquery = 8,
        Loop = 9,
        Marquee = 10,
        Rotation = 11,
        Tile = 12
    }
}
