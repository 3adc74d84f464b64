/*
 * Offers the three UploadSaveType choices DataBase, FtpServer and HttpServer as localized items
 * whose values are the enum's integers, and exposes the choice as an UploadSaveType.
 */
using System.Globalization;
using System.Web;
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;
using Lanvoza.Common;

namespace Lanvoza.Backstage.Controls
{
    public class UploadSaveTypeDropDownList : DropDownList
    {
        public UploadSaveTypeDropDownList()
        {
            this.Items.Clear();
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_UploadSaveTypeDropDownList_Database"), ((int)UploadSaveType.DataBase).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_UploadSaveTypeDropDownList_FtpServer"), ((int)UploadSaveType.FtpServer).ToString(CultureInfo.InvariantCulture)));
            this.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_UploadSaveTypeDropDownList_HttpServer"), ((int)UploadSaveType.HttpServer).ToString(CultureInfo.InvariantCulture)));

        }

        public UploadSaveType SelectedValue
        {
            get
            {

                // With nothing chosen, the list falls back to its first item, so the getter yields
                // UploadSaveType.DataBase instead of parsing an empty string.
                return (UploadSaveType)(int.Parse(base.SelectedValue, CultureInfo.InvariantCulture));

            }
            set
            {
                // A value with no matching item clears the selection, and the selection then reads
                // back as that same first item, UploadSaveType.DataBase.
                base.SelectedIndex = this.Items.IndexOf(this.Items.FindByValue(((int)value).ToString(CultureInfo.InvariantCulture)));

            }
        }
    }
}
