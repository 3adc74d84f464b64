using System;
using System.Collections.Generic;
using System.IO;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
	public class RebuildProductPictureCheckBoxList : CheckBoxList
	{
		private int repeatColumns = 5;
		private RepeatDirection repeatDirection;

		public override void DataBind()
		{
			base.Items.Clear();
			SiteSettings siteSettings = HiContext.Current.SiteSettings;
			DirectoryInfo directoryInfo = new DirectoryInfo(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + siteSettings.ImageUrlPrefix + "Original/"));
			DirectoryInfo[] directories = directoryInfo.GetDirectories();
			DirectoryInfo directoryInfo2 = new DirectoryInfo(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + siteSettings.ImageUrlPrefix + "Album/"));
			DirectoryInfo[] directories2 = directoryInfo2.GetDirectories();
			List<string> list = new List<string>();
			if (directories.Length > 0)
			{
				DirectoryInfo[] array = directories;
				for (int i = 0; i < array.Length; i++)
				{
					DirectoryInfo directoryInfo3 = array[i];
					list.Add(Path.GetFileName(directoryInfo3.FullName));
				}
			}
			List<string> list2 = new List<string>();
			if (directories2.Length > 0)
			{
				DirectoryInfo[] array2 = directories2;
				for (int j = 0; j < array2.Length; j++)
				{
					DirectoryInfo directoryInfo4 = array2[j];
					list2.Add(Path.GetFileName(directoryInfo4.FullName));
				}
			}
			// Album folders are merged only when Original has folders; otherwise the list stays
			// empty and only the current-month entry shows.
			if (list.Count > 0)
			{
				foreach (string albumfile in list2)
				{
					// Names already listed from Original are skipped, so each folder name appears
					// once.
					if (!list.Exists((string a) => a == albumfile))
					{
						list.Add(albumfile);
					}
				}
			}
			string[] array3 = new string[list.Count];
			for (int k = 0; k <= list.Count - 1; k++)
			{
				array3[k] = list[k];
			}
			// Folders from both places are sorted together by name, so the earliest name gets the
			// "before" entry.
			Array.Sort(array3, new NameSorter(true));
			if (array3.Length > 0)
			{
				int num = 1;
				string[] array4 = array3;
				for (int l = 0; l < array4.Length; l++)
				{
					string text = array4[l];
					if (num == 1)
					{
						base.Items.Add(new ListItem(text + "之前", ""));
					}
					base.Items.Add(new ListItem(text, text));
					num++;
				}
				return;
			}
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
