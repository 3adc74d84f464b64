using System;
using System.IO;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
	public class RebuildGiftPictureCheckBoxList : CheckBoxList
	{
		private int repeatColumns = 5;
		private RepeatDirection repeatDirection;

		public override void DataBind()
		{
			base.Items.Clear();
			SiteSettings siteSettings = HiContext.Current.SiteSettings;
			DirectoryInfo directoryInfo = new DirectoryInfo(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + siteSettings.ImageUrlPrefix + "Gifts/Original/"));
			DirectoryInfo[] directories = directoryInfo.GetDirectories();
			string[] array = new string[directories.Length];
			// With no sub-folders, only a single "before" entry for the current year and month is
			// added.
			if (directories.Length > 0)
			{
				int num = 0;
				DirectoryInfo[] array2 = directories;
				for (int i = 0; i < array2.Length; i++)
				{
					DirectoryInfo directoryInfo2 = array2[i];
					array[num] = Path.GetFileName(directoryInfo2.FullName);
					num++;
				}
				Array.Sort(array, new NameSorter(true));
				int num2 = 1;
				string[] array3 = array;
				for (int j = 0; j < array3.Length; j++)
				{
					string text = array3[j];
					// The first sorted folder also gets an extra "before" entry with an empty
					// value in front of it, so older pictures can be picked.
					if (num2 == 1)
					{
						base.Items.Add(new ListItem(text + "之前", ""));
					}
					base.Items.Add(new ListItem(text, text));
					num2++;
				}
				return;
			}
			// Month is not zero-padded, so March 2024 gives "20243".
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
