/*
 * Checkbox list of the subfolders under the gifts' original-image folder. DataBind sorts the
 * subfolder names and adds an empty-valued "before" item ahead of them. It also sets its own
 * defaults for the repeat layout.
 */
using System;
using System.IO;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
	public class RebuildGiftPictureCheckBoxList : CheckBoxList
	{
		/// <summary>
		/// Five columns by default, and the layout direction defaults to Horizontal, the enum's
		/// zero value.
		/// </summary>
		private int repeatColumns = 5;
		private RepeatDirection repeatDirection;

		public override void DataBind()
		{
			// Clearing first means repeated binds do not duplicate items.
			base.Items.Clear();
			SiteSettings siteSettings = HiContext.Current.SiteSettings;
			DirectoryInfo originalDirectory = new DirectoryInfo(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + siteSettings.ImageUrlPrefix + "Gifts/Original/"));
			// GetDirectories throws if the mapped folder does not exist.
			DirectoryInfo[] folders = originalDirectory.GetDirectories();
			string[] folderNames = new string[folders.Length];
			if (folders.Length > 0)
			{
				int index = 0;
				for (int i = 0; i < folders.Length; i++)
				{
					DirectoryInfo folder = folders[i];
					folderNames[index] = Path.GetFileName(folder.FullName);
					index++;
				}
				// Folder names are sorted ascending, so the first item names the earliest folder
				// by string order.
				Array.Sort(folderNames, new NameSorter(true));
				int position = 1;
				for (int j = 0; j < folderNames.Length; j++)
				{
					string folderName = folderNames[j];
					// True only on the first pass, so exactly one "之前" item with an empty value
					// comes before the folder items.
					if (position == 1)
					{
						base.Items.Add(new ListItem(folderName + "之前", ""));
					}
					base.Items.Add(new ListItem(folderName, folderName));
					position++;
				}
				return;
			}
			// With no subfolders, only the "before" item is added, built from the current year and
			// month with no padding (month 3 gives "3", not "03").
			base.Items.Add(new ListItem(DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + "之前", ""));
		}

		public override RepeatDirection RepeatDirection
		{
			get
			{
				return this.repeatDirection;
			}
			set
			{
				this.repeatDirection = value;
			}
		}

		public override int RepeatColumns
		{
			get
			{
				return this.repeatColumns;
			}
			set
			{
				this.repeatColumns = value;
			}
		}
	}
}
