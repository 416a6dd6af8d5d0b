using UnityEngine;

/// <summary>
/// A player's plate: name, rank and the card of the leading unit. Shown for a helper (a friend
/// or a fellow player) and in the rankings.
/// </summary>
public class FriendPlate : MonoBehaviour
{
	[SerializeField]
	private TextMesh nameText;

	[SerializeField]
	private TextMesh rankText;

	[SerializeField]
	private SpriteRenderer unitCard;

	public static FriendPlate showHelper(GameObject prefab, pot.UsrFriendStatus friend)
	{
		return show(prefab, friend.PlayerName, friend.Rank, friend.Unit);
	}

	public static FriendPlate showRankingPlate(GameObject prefab, pot.UsrFriendStatus friend)
	{
		return show(prefab, friend.PlayerName, friend.Rank, friend.Unit);
	}

	public static FriendPlate showRankingPlate(GameObject prefab, pot.UsrRankingInfo info)
	{
		return show(prefab, info.Name, info.Rank, info.Puppet);
	}

	private static FriendPlate show(GameObject prefab, string name, int rank, pot.UsrUnitData unit)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		FriendPlate plate = go.GetComponent<FriendPlate>();
		plate.nameText.text = name;
		plate.rankText.text = string.Format("Rank {0}", rank);
		ResCardSprite card = (unit != null) ? RuntimeData.GetCardSprite(unit.MstID) : null;
		plate.unitCard.sprite = (card != null) ? card.Sprite : null;
		return plate;
	}
}
