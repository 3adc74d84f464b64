namespace Lanvoza.Web.Controls
{
    using System.Collections.Specialized;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A radio button for the rows of a list or grid: the buttons of all rows form one group, named
    /// GroupName as given (or the button's ID when no GroupName is set), not made unique per row.
    /// Checked is read back from the posted value of that group.
    /// </summary>
    public class ListRadioButton : RadioButton
    {
        private string PostedGroupName
        {
            get
            {
                return string.IsNullOrEmpty(this.GroupName) ? this.ID : this.GroupName;
            }
        }

        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            bool isChecked = postCollection[this.PostedGroupName] == this.UniqueID;
            if (isChecked == this.Checked)
            {
                return false;
            }
            this.Checked = isChecked;
            return isChecked;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "radio");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, this.PostedGroupName);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, this.UniqueID);
            if (this.Checked)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
            }
            if (!this.Enabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            if (!string.IsNullOrEmpty(this.Text))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.For, this.ClientID);
                writer.RenderBeginTag(HtmlTextWriterTag.Label);
                writer.Write(this.Text);
                writer.RenderEndTag();
            }
        }
    }
}
