/*
 * Declares a COM-visible user and group picker dialog under a fixed GUID. Settable switches and
 * filters choose whether users or groups are listed, which entries are suppressed, and whether
 * multiple selection is allowed. Read-only members return the chosen user id, its info, or an id
 * list.
 */
using System;
using System.Windows.Forms;
using Sysworx.Runtime.Wrappers.ELOIndexServerBS.Objects;
using System.Runtime.InteropServices;

namespace ECMCommander.Interfaces
{
	[Guid("7D5B7471-FC3C-479f-868F-7480E1F006C4")]
	[ComVisible(true)]
	public interface IUserDialog : IDialog
	{
		bool AllowChangeUserType
		{
			get;
			set;
		}
		string Criteria
		{
			get;
			set;
		}
		bool MultiSelect
		{
			get;
			set;
		}
		string[] GroupFilter
		{
			get;
			set;
		}
		bool SuppressEverybody
		{
			get;
			set;
		}
		bool SuppressOwnName
		{
			get;
			set;
		}
		bool SuppressLockedUsers
		{
			get;
			set;
		}

		int UserID
		{
			get;
		}
		ELOUserInfo UserInfo
		{
			get;
		}
		int[] UserIDList
		{
			get;
		}
		void SetGroupFilter(string list, string delimiter);

		bool ShowUsers
		{
			get;
			set;
		}
		bool ShowGroups
		{
			get;
			set;
		}
	};
}
