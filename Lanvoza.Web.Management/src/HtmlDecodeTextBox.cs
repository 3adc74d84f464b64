/*
 * A text box that passes every value assigned to Text through Globals.HtmlDecode before storing
 * it, while reading Text returns the stored result as is.
 */
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    public class HtmlDecodeTextBox : TextBox
    {     
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = Globals.HtmlDecode(value);
            }
        }
    }
}
