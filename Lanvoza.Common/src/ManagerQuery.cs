/*
 * Describes a search over manager accounts and, by inheriting Pagination, carries the paging
 * settings in the same object. By default it searches user names and real names but not e-mail,
 * matches every account status, leaves out hidden users and sets no join date or role.
 */
using System;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
	public class ManagerQuery : Lanvoza.SystemServices.Pagination
	{

		private string searchText = string.Empty;

		public string SearchText
		{
			get { return this.searchText; }
			set { this.searchText = value; }
		}
		private bool searchEmail;

		public bool SearchEmail
		{
			get { return searchEmail; }
			set { searchEmail = value; }
		}
		private bool searchUsername = true;

		public bool SearchUsername
		{
			get { return searchUsername; }
			set { searchUsername = value; }
		}
		private bool searchRealname = true;

		public bool SearchRealname
		{
			get { return searchRealname; }
			set { searchRealname = value; }
		}
		private UserAccountStatus status = UserAccountStatus.All;

		public UserAccountStatus Status
		{
			get { return status; }
			set { status = value; }
		}

		
		private bool includeHiddenUsers;

		public bool IncludeHiddenUsers
		{
			get { return includeHiddenUsers; }
			set { includeHiddenUsers = value; }
		}
		private int joinedDateComparer;

		public int JoinedDateComparer
		{
			get { return joinedDateComparer; }
			set { joinedDateComparer = value; }
		}
		
		private bool hasJoinedDate;

		public bool HasJoinedDate
		{
			get { return hasJoinedDate; }			
		}
		/// <summary>
		/// Assigning JoinedDate also sets HasJoinedDate, which has no setter. DateTime.MinValue
		/// clears the flag and any other date sets it, so the flag always follows the last date
		/// assigned.
		/// </summary>
		private DateTime joinedDate = DateTime.MinValue;

		public DateTime JoinedDate
		{
			get { return joinedDate; }
			set { joinedDate = value; hasJoinedDate = (value == DateTime.MinValue ? false : true); }
		}
		private Guid roleId = Guid.Empty;

		public Guid RoleId
		{
			get { return roleId; }
			set { roleId = value; }
		}
	}
}
