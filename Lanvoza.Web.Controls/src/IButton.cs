namespace Lanvoza.Web.Controls
{
    using System;
    using System.Web.UI;

    /// <summary>
    /// What a page needs of a button in a skin, whatever kind of button the skin uses.
    /// </summary>
    public interface IButton : IText
    {
        event EventHandler Click;

        AttributeCollection Attributes { get; }
    }
}
