using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A list of other players: the helpers offered for a game, or opponents.
	/// </summary>
	public class UsrLibraryFriendStatus
	{
		private List<UsrFriendStatus> data = new List<UsrFriendStatus>();

		public UsrLibraryFriendStatus()
		{
		}

		public UsrLibraryFriendStatus(Dictionary<string, object> json)
		{
			foreach (object obj in (List<object>)json["friend"])
			{
				data.Add(new UsrFriendStatus(obj as Dictionary<string, object>));
			}
		}

		public List<UsrFriendStatus> Data
		{
			get { return data; }
		}

		// Null for a player that the list doesn't hold.
		public UsrFriendStatus this[long player_id]
		{
			get { return data.Find(obj => obj.PlayerID == player_id); }
		}

		public void append(UsrFriendStatus friend)
		{
			data.Add(friend);
		}
	}
}
