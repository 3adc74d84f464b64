/*
 * Naming-container control, so its children's IDs are scoped under it; it keeps the Dialog passed
 * to its constructor in a private field.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;

namespace ASPNET.WebControls {
	[ToolboxItem(false)]
	public class DialogTemplateContainer : Control, INamingContainer
	{
		private Dialog parent;
		public DialogTemplateContainer(Dialog parent) : base()
		{
			this.parent = parent;
		}
	}
}
