using UnityEngine;
using pot;

/// <summary>
/// Shared steps of the battle and quest screens. Init keeps the battle map's size (in cells) and
/// its base point.
/// </summary>
public static class CommonFunction
{
	internal static int mapWidth;
	internal static int mapHeight;
	internal static Vector2 basePoint;

	public static void Init(int width, int height, Vector2 point)
	{
		mapWidth	= width;
		mapHeight	= height;
		basePoint	= point;
	}

	/// <summary>
	/// Asks RuntimeData to load the sprites of the current party's leader, who appears beside the
	/// player, and returns that unit's master id; the caller starts the load.
	/// </summary>
	public static int LeaderCharaLoad()
	{
		UsrUnitData leader = UsrData.currentDeck.Units[0];
		RuntimeData.requestLoadUnit(leader.MstUnitData, null);
		return leader.MstID;
	}
}
