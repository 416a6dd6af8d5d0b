using System.Collections.Generic;
using pot;

/// <summary>
/// The player who opened a room of the room list (the "owner" of MultiRoomListData): name, rank
/// and the units of the multiplayer party, in the shape that UsrMultiPlayerInfo writes. Without
/// an owner record the player has no name, rank 0 and an empty party.
/// </summary>
public class MultiPlayerData
{
	public MultiPlayerData(Dictionary<string, object> data)
	{
		Name	= JsonValue.get<string>(data, "name", string.Empty);
		Rank	= JsonValue.get<int>(data, "rank", 0);

		// An empty slot of the party comes as null and stays null.
		List<object> party = JsonValue.get<List<object>>(data, "party", new List<object>());
		Party = new UsrUnitData[party.Count];
		for (int i = 0; i < party.Count; i++)
		{
			Dictionary<string, object> unit = party[i] as Dictionary<string, object>;
			Party[i] = (unit != null) ? new UsrUnitData(unit) : null;
		}
	}

	/// <summary>
	/// プレイヤー名
	/// </summary>
	public string Name { get; set; }

	/// <summary>
	/// ランク
	/// </summary>
	public int Rank { get; set; }

	/// <summary>
	/// マルチパーティのユニット
	/// </summary>
	public UsrUnitData[] Party { get; set; }
}
