using System.Collections.Generic;

/// <summary>
/// The players of a multiplayer battle, handed out one at a time (NextData) to be offered as
/// friends; End once every one has been handed out.
/// </summary>
public class HelperFriendList
{
	private readonly List<HelperFriend> list = new List<HelperFriend>();
	private int next;

	// The room gives the player's id, name and rank, which is what a friend request needs.
	public void Append(pot.UsrMultiPlayerInfo player)
	{
		list.Add(new HelperFriend(new pot.UsrFriendStatus(MiniJSON.Json.Deserialize(player.Json) as Dictionary<string, object>)));
	}

	/// <summary>
	/// The next player, or null when none is left.
	/// </summary>
	public HelperFriend NextData()
	{
		if (End)
		{
			return null;
		}
		return list[next++];
	}

	public bool End
	{
		get { return next >= list.Count; }
	}
}
