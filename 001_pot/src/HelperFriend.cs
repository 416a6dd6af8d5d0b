/// <summary>
/// A player who fought alongside in a multiplayer battle, offered as a friend after the result.
/// </summary>
public class HelperFriend
{
	public readonly pot.UsrFriendStatus friend_status;

	public HelperFriend(pot.UsrFriendStatus friend_status)
	{
		this.friend_status = friend_status;
	}
}
