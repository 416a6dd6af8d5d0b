using UnityEngine;

/// <summary>
/// A card of the doll box (unitBox): the unit's card picture, the value of the stat that the box
/// is sorted by, and the marks of the select dialogs: the number of the place it was picked for
/// (SelectNumberShow for materials, PartySelectNumberShow for a party), and "in use" (UseShow).
/// A card that is not picked has SelectNumber -1 and sorts after the picked ones (SortSelectNumber).
/// </summary>
public class unitBoxCard : Control
{
	public enum CardPhase
	{
		Pending,
		Selected,
	}

	/// <summary>
	/// SortSelectNumber of a card that is not picked, after every place number.
	/// </summary>
	const int NOT_SELECTED_ORDER = 9999;

	[SerializeField]
	private SpriteRenderer cardSprite;

	[SerializeField]
	private unitBoxCardStatusNumber statusNumber;

	[SerializeField]
	private SpriteRenderer selectNumberSprite;

	[SerializeField]
	private Sprite[] selectNumbers;

	[SerializeField]
	private Sprite[] partySelectNumbers;

	[SerializeField]
	private GameObject useMark;

	private pot.UsrUnitData unitData;
	private int selectNumber = -1;
	private bool holdEvent = true;

	/// <summary>
	/// The place in the box after the last sort; the box and the dialogs set it.
	/// </summary>
	public int lastIndex;

	public pot.UsrUnitData UnitData
	{
		get { return unitData; }
		set
		{
			unitData = value;
			ResCardSprite card = RuntimeData.GetCardSprite(value.MstID);
			if (card != null)
			{
				cardSprite.sprite = card.Sprite;
			}
		}
	}

	/// <summary>
	/// The unit's own number, which keeps cards with equal sort keys in a fixed order.
	/// </summary>
	public int Number
	{
		get { return (int)unitData.UnitID; }
	}

	/// <summary>
	/// Shows the value of the stat that the box is sorted by (the level when the order shows no
	/// stat).
	/// </summary>
	public SortDialog.eResult StatusValue
	{
		set
		{
			int number;
			switch (value)
			{
			case SortDialog.eResult.cost:		number = unitData.Cost;							break;
			case SortDialog.eResult.hp:			number = unitData.Ability.Hp;					break;
			case SortDialog.eResult.attack:		number = unitData.Ability.Attack;				break;
			case SortDialog.eResult.defense:	number = unitData.Ability.Defence;				break;
			case SortDialog.eResult.speed:		number = unitData.Ability.Speed;				break;
			case SortDialog.eResult.range:		number = (int)unitData.MstUnitData.AttackRange;	break;
			default:							number = unitData.Level;						break;
			}
			statusNumber.setValue((pot.CharaAttributeKind)(int)unitData.MstUnitData.Zokusei, number);
		}
	}

	public bool isSelect
	{
		get { return selectNumber >= 0; }
	}

	public int SelectNumber
	{
		get { return selectNumber; }
	}

	public int SortSelectNumber
	{
		get { return isSelect ? selectNumber : NOT_SELECTED_ORDER; }
	}

	public CardPhase Cond
	{
		get { return isSelect ? CardPhase.Selected : CardPhase.Pending; }
	}

	public void SelectNumberShow(int number)
	{
		showNumber(number, selectNumbers);
	}

	public void PartySelectNumberShow(int number)
	{
		showNumber(number, partySelectNumbers);
	}

	private void showNumber(int number, Sprite[] sprites)
	{
		selectNumber = number;
		selectNumberSprite.gameObject.SetActive(true);
		selectNumberSprite.sprite = (number < sprites.Length) ? sprites[number] : null;
	}

	public void SelectNumberHidden()
	{
		selectNumber = -1;
		selectNumberSprite.gameObject.SetActive(false);
	}

	public bool UseShow
	{
		set { useMark.SetActive(value); }
	}

	public void GrayedChange(bool value)
	{
		Grayed = value;
	}

	/// <summary>
	/// Whether holding the card raises its hold event.
	/// </summary>
	public bool HoldEvent
	{
		get { return holdEvent; }
		set { holdEvent = value; }
	}

	public bool visibled
	{
		set
		{
			foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
			{
				r.enabled = value;
			}
		}
	}

	public override void onHolded(Control sender, Vector2 pos, Vector2 dif)
	{
		if (holdEvent)
		{
			base.onHolded(sender, pos, dif);
		}
	}
}
