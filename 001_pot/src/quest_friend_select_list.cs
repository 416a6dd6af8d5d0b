using UnityEngine;

/// <summary>
/// The helpers that the quest's friend select offers, as the matching list lays them out; it keeps
/// the list that it was made from, to find a helper by player id.
/// </summary>
public class quest_friend_select_list : MatchingList {

	private pot.UsrLibraryFriendStatus friends;

	public void create(pot.UsrLibraryFriendStatus friends) {
		this.friends = friends;
		create(friends, null);
	}

	/// <summary>
	/// Null for a player that the list doesn't hold.
	/// </summary>
	public pot.UsrFriendStatus getFriendStatusId(long id) {
		return friends[id];
	}
}
