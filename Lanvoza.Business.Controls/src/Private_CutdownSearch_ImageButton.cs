/*
 * Image-button form of the cut-down search button, built on HiImageButton. It carries the same
 * TagID so Common_CutdownSearch finds it, and ID assignments are ignored.
 */
using System.Web.UI;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
	
	public class Private_CutdownSearch_ImageButton : HiImageButton
	{
		public const string TagID = "btn_Private_CutdownSearch_Button";

		public Private_CutdownSearch_ImageButton() { 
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
				// do nothing
			}
		}
	}
}
