/*
 * Adapts ImageButton to IButton: the interface's Click is kept in its own delegate, which OnClick
 * raises, and Text is mapped onto the image's alternate text.
 */
namespace Lanvoza.Web.Controls
{
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// ImageButton usable as an IButton; its Text is the image's alternate text.
    /// </summary>
    public class HiImageButton : ImageButton, IButton
    {
        private EventHandler buttonClick;

        event EventHandler IButton.Click
        {
            add
            {
                this.buttonClick += value;
            }
            remove
            {
                this.buttonClick -= value;
            }
        }

        public string Text
        {
            get
            {
                return this.AlternateText;
            }
            set
            {
                this.AlternateText = value;
            }
        }

        protected override void OnClick(ImageClickEventArgs e)
        {
            base.OnClick(e);
            // base.OnClick has already raised the ImageButton's own Click handlers, so handlers
            // added through IButton run after them and get the ImageClickEventArgs as plain
            // EventArgs.
            if (this.buttonClick != null)
            {
                this.buttonClick(this, e);
            }
        }
    }
}
