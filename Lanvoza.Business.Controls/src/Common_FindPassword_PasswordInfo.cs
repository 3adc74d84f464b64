/*
 * A literal whose constructor sets its ID to TagID through the base property. The overridden
 * setter then ignores every later assignment, so neither markup nor code can change that ID.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Common;


namespace Lanvoza.Business.Controls
{
	public class Common_FindPassword_PasswordInfo : Literal
	{
		public const string TagID = "txt_Common_FindPassword_PasswordInfo";

		public Common_FindPassword_PasswordInfo()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get
			{
				return base.ID;
			}
			set
			{
			}
		}
	}
}
