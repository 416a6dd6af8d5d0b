using System;

namespace pot
{
	/// <summary>
	/// One opponent of the versus record: who, when, and whether the player won.
	/// </summary>
	public class UsrOpponentData
	{
		private UsrFriendStatus friend_status;
		private DateTime vs_date;
		private bool win;

		public UsrOpponentData(UsrFriendStatus friend_status, DateTime vs_date, bool win)
		{
			this.friend_status = friend_status;
			this.vs_date = vs_date;
			this.win = win;
		}

		public UsrFriendStatus FriendStatus
		{
			get { return friend_status; }
		}

		public DateTime VsDate
		{
			get { return vs_date; }
		}

		public bool Win
		{
			get { return win; }
		}
	}
}
