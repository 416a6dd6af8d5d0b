using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The picture book's list (ui_menu_dolllist): a card for every doll of the player's book, in
/// rows of unitBox.DollBoxLineCards under itemBase, sorted by the book's sort mode; the units'
/// own values (favorite, date, level, cost) don't apply to the book, which keeps the book's
/// number order for them. A drag scrolls the list between its first and last row.
/// </summary>
public class bookBox : Control
{
	const float startWidth = 1.0f;
	const float startHeight = -5.0f;
	const float CardShiftX = 9.0f;
	const float CardShiftY = -8.3f;

	[SerializeField]
	private GameObject bookCard;

	[SerializeField]
	private GameObject itemBase;

	private readonly List<UsrBookUnitData> entries = new List<UsrBookUnitData>();
	private readonly List<GameObject> cards = new List<GameObject>();
	private float scrollRange;

	/// <summary>
	/// The book has one box, 0.
	/// </summary>
	public void showBox(int box, SortDialog.eResult eSort)
	{
		foreach (GameObject card in cards)
		{
			Destroy(card);
		}
		cards.Clear();
		entries.Clear();

		foreach (UsrBookUnitData entry in UsrData.Book.Data.Values)
		{
			// Only the dolls of the master data have a card (as the screen loads them).
			if (!MstData.LibraryUnit.Contains(entry.MstID))
			{
				continue;
			}
			entries.Add(entry);
			GameObject card = Instantiate(bookCard) as GameObject;
			card.transform.parent = itemBase.transform;
			card.layer = itemBase.layer;
			cards.Add(card);
		}
		int rows = (entries.Count + unitBox.DollBoxLineCards - 1) / unitBox.DollBoxLineCards;
		scrollRange = Mathf.Max(0f, rows * -CardShiftY + startHeight * 2);

		sort(eSort);
	}

	public void sort(SortDialog.eResult eSort)
	{
		entries.Sort((UsrBookUnitData a, UsrBookUnitData b) => {
			int ret = compare(a.MstUnitData, b.MstUnitData, eSort);
			if (ret == 0)
			{
				ret = a.MstUnitData.Number - b.MstUnitData.Number;
			}
			return ret;
		});
		FavoriteChk();
	}

	private static int compare(MstUnitData a, MstUnitData b, SortDialog.eResult eSort)
	{
		switch (eSort)
		{
		case SortDialog.eResult.rarity:		return (int)b.Rarity - (int)a.Rarity;
		case SortDialog.eResult.attribute:	return (int)a.Zokusei - (int)b.Zokusei;
		case SortDialog.eResult.type:		return (int)a.Type - (int)b.Type;
		case SortDialog.eResult.range:		return b.AttackRange.CompareTo(a.AttackRange);
		case SortDialog.eResult.hp:			return b.Hp - a.Hp;
		case SortDialog.eResult.attack:		return b.Attack - a.Attack;
		case SortDialog.eResult.defense:	return b.Defence - a.Defence;
		case SortDialog.eResult.speed:		return b.MoveSpeed - a.MoveSpeed;
		default:							return 0;
		}
	}

	/// <summary>
	/// Lays the cards out in the book's order and draws each one's card picture again.
	/// </summary>
	public void FavoriteChk()
	{
		Vector3 drawPos = new Vector3(startWidth, startHeight, 0);
		for (int i = 0; i < cards.Count; i++)
		{
			ResCardSprite sprite = RuntimeData.GetCardSprite(entries[i].MstID);
			cards[i].GetComponent<SpriteRenderer>().sprite = (sprite != null) ? sprite.Sprite : null;
			cards[i].transform.localPosition = drawPos;

			drawPos.x += CardShiftX;
			if ((i + 1) % unitBox.DollBoxLineCards == 0)
			{
				drawPos.x = startWidth;
				drawPos.y += CardShiftY;
			}
		}
	}

	public override void onMoved(Control sender, Vector2 pos, Vector2 dif)
	{
		Vector3 p = itemBase.transform.localPosition;
		p.y = Mathf.Clamp(p.y + dif.y, 0f, scrollRange);
		itemBase.transform.localPosition = p;
		base.onMoved(sender, pos, dif);
	}
}
