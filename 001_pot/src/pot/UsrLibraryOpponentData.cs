using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The opponents of the versus record.
	/// </summary>
	public class UsrLibraryOpponentData
	{
		private List<UsrOpponentData> data = new List<UsrOpponentData>();

		public List<UsrOpponentData> Data
		{
			get { return data; }
		}

		/// <summary>
		/// The opponents that can be fought now: the players of the helper list, none of them
		/// fought yet.
		/// </summary>
		public static UsrLibraryOpponentData createCanditate()
		{
			UsrLibraryOpponentData list = new UsrLibraryOpponentData();
			if (UsrData.FriendCanditate != null)
			{
				foreach (UsrFriendStatus friend in UsrData.FriendCanditate.Data)
				{
					list.data.Add(new UsrOpponentData(friend, ui_root.instance.GetNowTime(), false));
				}
			}
			return list;
		}
	}
}
