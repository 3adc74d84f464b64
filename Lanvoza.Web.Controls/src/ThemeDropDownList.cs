/*
 * Lists one item per subfolder of the application's Templates directory, with the folder name as
 * both text and value.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System.IO;
    using System.Web;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The themes installed in the site: one item per folder under /Templates.
    /// </summary>
    public class ThemeDropDownList : DropDownList
    {
        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            // Binding in OnInit fills the items before ViewState and posted data load, so the
            // posted selection finds its item. DataBind clears the items first, so calling it
            // again does not duplicate them.
            this.DataBind();
        }

        public override void DataBind()
        {
            this.Items.Clear();
            string root = HttpContext.Current.Request.MapPath(Globals.ApplicationPath + "/Templates");
            if (Directory.Exists(root))
            {
                foreach (string folder in Directory.GetDirectories(root))
                {
                    string name = Path.GetFileName(folder);
                    this.Items.Add(new ListItem(name, name));
                }
            }
        }
    }
}
