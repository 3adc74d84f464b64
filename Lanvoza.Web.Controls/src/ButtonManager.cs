/*
 * Lets page code handle any skin button the same way through IButton. Controls that already
 * implement IButton are returned as they are. Standard buttons are wrapped so that Click, Text,
 * Visible and Attributes act on the wrapped control.
 */
namespace Lanvoza.Web.Controls
{
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Makes an IButton of whatever button a skin holds: a Button, LinkButton, ImageButton,
    /// ImageLinkButton or any other control that is already an IButton.
    /// </summary>
    public static class ButtonManager
    {
        /// <summary>
        /// Null when the control is missing or is no button.
        /// </summary>
        public static IButton Create(Control button)
        {
            if (button == null)
            {
                return null;
            }
            // The IButton check comes first, so a control that implements IButton is never
            // wrapped.
            IButton iButton = button as IButton;
            if (iButton != null)
            {
                return iButton;
            }
            // Wrapping needs both types: IButtonControl supplies Click and Text, and WebControl
            // supplies Visible and Attributes.
            if ((button is IButtonControl) && (button is WebControl))
            {
                return new WebButtonWrapper((WebControl) button);
            }
            return null;
        }

        /// <summary>
        /// Holds no state beyond the control, so every member reads or writes the wrapped control,
        /// and two wrappers of one control see the same values.
        /// </summary>
        private class WebButtonWrapper : IButton
        {
            private readonly WebControl control;

            public WebButtonWrapper(WebControl control)
            {
                this.control = control;
            }

            /// <summary>
            /// Handlers are added to and removed from the wrapped control's own Click event, so
            /// they run on that control's postback.
            /// </summary>
            public event EventHandler Click
            {
                add
                {
                    ((IButtonControl) this.control).Click += value;
                }
                remove
                {
                    ((IButtonControl) this.control).Click -= value;
                }
            }

            public string Text
            {
                get
                {
                    // For an ImageButton, Text maps to AlternateText in both the getter and the
                    // setter.
                    ImageButton image = this.control as ImageButton;
                    if (image != null)
                    {
                        return image.AlternateText;
                    }
                    return ((IButtonControl) this.control).Text;
                }
                set
                {
                    ImageButton image = this.control as ImageButton;
                    if (image != null)
                    {
                        image.AlternateText = value;
                        return;
                    }
                    ((IButtonControl) this.control).Text = value;
                }
            }

            public bool Visible
            {
                get
                {
                    return this.control.Visible;
                }
                set
                {
                    this.control.Visible = value;
                }
            }

            public AttributeCollection Attributes
            {
                get
                {
                    return this.control.Attributes;
                }
            }
        }
    }
}
