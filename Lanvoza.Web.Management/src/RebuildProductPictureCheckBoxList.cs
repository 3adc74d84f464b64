/*
 * Fills a check-box list with the picture sub-folder names found under the site's Original and
 * Album image directories, sorted by name with NameSorter. The earliest name is preceded by an
 * extra "before" entry whose value is empty. When no folder names end up listed, a single entry
 * for the current year and month is added instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
	public class RebuildProductPictureCheckBoxList : CheckBoxList
	{
		/// <summary>
		/// Overridden properties store their own values; five columns unless set, and the direction
		/// field keeps its enum default.
		/// </summary>
		private int repeatColumns = 5;
		private RepeatDirection repeatDirection;

		public override void DataBind()
		{
			// Clearing first keeps repeated binds from piling up duplicate entries.
			base.Items.Clear();
			SiteSettings siteSettings = HiContext.Current.SiteSettings;
			// GetDirectories below throws if this mapped folder does not exist on disk.
			DirectoryInfo originalDirectory = new DirectoryInfo(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + siteSettings.ImageUrlPrefix + "Original/"));
			DirectoryInfo[] originalFolders = originalDirectory.GetDirectories();
			DirectoryInfo albumDirectory = new DirectoryInfo(HiContext.Current.Context.Request.MapPath(Globals.ApplicationPath + siteSettings.ImageUrlPrefix + "Album/"));
			DirectoryInfo[] albumFolders = albumDirectory.GetDirectories();
			List<string> folderNames = new List<string>();
			if (originalFolders.Length > 0)
			{
				for (int i = 0; i < originalFolders.Length; i++)
				{
					DirectoryInfo folder = originalFolders[i];
					// GetFileName on the full path keeps only the folder's own name.
					folderNames.Add(Path.GetFileName(folder.FullName));
				}
			}
			List<string> albumFolderNames = new List<string>();
			if (albumFolders.Length > 0)
			{
				for (int j = 0; j < albumFolders.Length; j++)
				{
					DirectoryInfo folder = albumFolders[j];
					albumFolderNames.Add(Path.GetFileName(folder.FullName));
				}
			}
			// Album folders are merged only when Original has folders; otherwise the list stays
			// empty and only the current-month entry shows.
			if (folderNames.Count > 0)
			{
				foreach (string albumfile in albumFolderNames)
				{
					// Names already listed from Original are skipped, so each folder name appears
					// once.
					if (!folderNames.Exists((string folderName) => folderName == albumfile))
					{
						folderNames.Add(albumfile);
					}
				}
			}
			// Copied into an array because Array.Sort takes the non-generic comparer here.
			string[] sortedNames = new string[folderNames.Count];
			for (int k = 0; k <= folderNames.Count - 1; k++)
			{
				sortedNames[k] = folderNames[k];
			}
			// Folders from both places are sorted together by name, so the earliest name gets the
			// "before" entry.
			Array.Sort(sortedNames, new NameSorter(true));
			// For folders "201905" and "201903" the items are "201903之前" with an empty value, then
			// "201903", "201905".
			if (sortedNames.Length > 0)
			{
				int position = 1;
				for (int l = 0; l < sortedNames.Length; l++)
				{
					string folderName = sortedNames[l];
					if (position == 1)
					{
						base.Items.Add(new ListItem(folderName + "之前", ""));
					}
					base.Items.Add(new ListItem(folderName, folderName));
					position++;
				}
				return;
			}
			// Reached whenever Original has no sub-folders, even if Album has some.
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
