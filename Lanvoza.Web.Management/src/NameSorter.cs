/*
 * Comparer for sorting path strings by full path, ascending or descending. It is used through
 * Array.Sort on folder names.
 */
using System;
using System.Collections;
using System.IO;

namespace Lanvoza.Web.Management
{
	public class NameSorter : IComparer
	{
		private bool ascend;

		public NameSorter(bool isAscend)
		{
			this.ascend = isAscend;
		}

		public int Compare(object x, object y)
		{
			// Two nulls are equal. A single null sorts first when ascending and last when
			// descending.
			if (x == null && y == null)
			{
				return 0;
			}
			if (x == null)
			{
				if (!this.ascend)
				{
					return 1;
				}
				return -1;
			}
			else
			{
				if (y == null)
				{
					if (!this.ascend)
					{
						return -1;
					}
					return 1;
				}
				// FileInfo resolves relative names against the current directory, so bare names
				// that share a folder compare in their own order. String.CompareTo compares using
				// the current culture.
				FileInfo xFile = new FileInfo(x.ToString());
				FileInfo yFile = new FileInfo(y.ToString());
				if (!this.ascend)
				{
					return yFile.FullName.CompareTo(xFile.FullName);
				}
				return xFile.FullName.CompareTo(yFile.FullName);
			}
		}
	}
}
