/*
 * Builds a scrollable grid of unit cards, followed by material cards when ccMaterialCard is set,
 * under itemBase, and routes their touch events. showBox or showBoxMultiple gathers unit data,
 * instantiates the cards and wires each card's press, release, move and tap events to this box,
 * then calls sort, whose DressFunc reorders, renumbers and repositions every card and recomputes
 * the scroll bound end. onMoved drags itemBase while a touch is down; onUpdate adds decaying
 * inertia and eases it back between top and end after release.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pot;

public class unitBox : Control
{
	#region Consts

	/// <summary>
	/// Cards per row for each screen that hosts the box; the caller passes one of these as the line
	/// argument of showBox or showBoxMultiple.
	/// </summary>
	public const int NormalLineCards = 6;
	public const int PartyLineCards = 4;
	public const int EnhancePartyLineCards = 5;
	public const int EnhanceBaseUnitLineCards = 7;
	public const int ClassChangeBaseLineCards = 7;
	public const int DollBoxLineCards = 7;
	public const int DollSaleLineCards = 7;

	const float startWidth = 1.0f;
	const float startHeight = -5.0f;
	const float CardShiftX = 9.0f;
	const float CardShiftY = -8.3f;

	#endregion

	#region Public instances

	public Camera camera2d;
	public GameObject unitBoxCard;
	public GameObject ccMaterialCard;

	readonly List<unitBoxCard> cardList = new List<unitBoxCard>();
	readonly List<CcMaterialCard> materialList = new List<CcMaterialCard>();

	public List<unitBoxCard> CardList { get { return cardList; } }

	public GameObject itemBase;
	private Rect rect;

	#endregion

	#region Internal instances

	/// <summary>
	/// Columns per row; it is the modulo and integer-division divisor in the layout and
	/// scroll-range code, so zero would throw.
	/// </summary>
	private int line_cards = NormalLineCards;

	Vector3 StartDrawPos {
		get {
			// Narrower rows start further right by one column step per missing card: line_cards 4
			// gives x = 1 + 9 × 2 = 19, while 7 gives 1 − 9 = −8.
			var r = new Vector3 (startWidth, startHeight, 0);
			if (line_cards != NormalLineCards) {
				r.x += CardShiftX * (NormalLineCards - line_cards);
			}
			return r;
		}
	}

	public int TotalCardCount {
		get{ 
			int result = 0;
			if (cardList != null) {
				result += cardList.Count;
			}
			if (materialList != null) {
				result += materialList.Count;
			}
			return result;
		}
	}

	public bool HoldEvent {
		set {
			foreach (var card in cardList) {
				card.HoldEvent = value;
			}
		}
	}

	public float ScrollRange 
	{
		get{ 
			return end.y - top.y;
		}
	}


	#endregion

	#region Controls

	public void CCMaterialCardHide()
	{
		// Clearing the prefab also makes later showBoxMultiple calls skip the material section.
		ccMaterialCard = null;
		if (materialList == null)
			return;
		foreach (var card in materialList) {
			if (card == null)
				continue;
			// Destroy is given the card's GameObject, so the card objects leave the scene.
			Destroy (card.gameObject);
		}
		materialList.Clear ();
	}

	#endregion

	#region Events

	public delegate void CardEvent (long idCard, unitBoxCard objCard);

	/// <summary>
	/// onSelectCardEvent is raised from card_onTaped after the tutorial checks, onPressedCardEvent
	/// from card_onPressed.
	/// </summary>
	public CardEvent onSelectCardEvent;
	public CardEvent onPressedCardEvent;
	public CardEvent startDragCard;

	#endregion

	public override void onAwake ()
	{
		if (ui_root.instance != null) {
			camera2d = ui_root.instance.controlCamera;
		}
	}

	[SerializeField]
	private Scrollbar
		scrollbar;

	private List<UsrUnitData> tutorial_list;

	/// <summary>
	/// A y of exactly 0 counts as unset, so each such bound starts at itemBase's current position;
	/// in the tutorial an empty tutorial_list is made so getUnitDataByOder has a list to walk
	/// before one is passed in.
	/// </summary>
	public override void onStart ()
	{
		if (top.y == 0)
			top = itemBase.transform.localPosition;
		if (end.y == 0)
			end = itemBase.transform.localPosition;
		if (initialPos.y == 0)
			initialPos = itemBase.transform.localPosition;

		initViewport ();
		updateViewport ();

		if (UsrData.LocalSettings.isTutorial) {
			tutorial_list = new List<UsrUnitData>();
		}
	}

	/// <summary>
	/// Bounds for itemBase's local y: top is the lowest allowed, end the highest, and initialPos
	/// the rest point used when end lies below it; velocity is the last drag step.
	/// </summary>
	private Vector3 top = Vector3.zero;
	private Vector3 end = Vector3.zero;
	private Vector3 initialPos = Vector3.zero;
	private float velocity = 0;
	private bool focused = false;

	public override void onUpdate ()
	{
		updateViewport ();

		if (!focused) {
			var pos = this.itemBase.transform.localPosition;
			// The step shrinks by 1.25 each frame before being applied, so a drag ending at 5
			// moves 4, then 3.2, then 2.56.
			velocity /= 1.25f;
			pos += new Vector3 (0, velocity, 0);

			// Out of bounds, 10% of the gap closes per frame, e.g. top 0 and y −10 becomes −9,
			// then −8.1.
			if(top.y > pos.y) {
				pos.y += (top.y - pos.y) * 0.1f;
			}

			if (end.y < initialPos.y) {
				if (initialPos.y > pos.y) {
					pos.y += (initialPos.y - pos.y) * 0.1f;
				}
				if (initialPos.y < pos.y) {
					pos.y += (initialPos.y - pos.y) * 0.1f;
				}
			} else {
				if(end.y < pos.y) {
					pos.y += (end.y - pos.y) * 0.1f;
				}
			}
			this.itemBase.transform.localPosition = pos;
		}

		if (UsrData.LocalSettings.isTutorial) {
			return;
		}

		if (scrollbar != null) {
			scrollbar.BarValue = itemBase.transform.localPosition.y - top.y;
		}

	}

	private unitBoxCard selectedCard;

	private float aspect;

	/// <summary>
	/// Every card forwards its press here, so a press on any card stops inertia and easing until
	/// release.
	/// </summary>
	public override void onPressed (Control sender, Vector2 pos, Vector2 dif)
	{
		focused = true;

		card_onPressed(sender);
	}

	public override void onReleased (Control sender, Vector2 pos, Vector2 dif)
	{
		focused = false;

		if (selectedCard != null) {
			selectedCard.visibled = true;
		}
	}

	public override void onMoved (Control sender, Vector2 pos, Vector2 dif)
	{
		// カメラ座標が動かなければ、ワールド座標での移動量はタッチ座標の移動量と等しい
		this.itemBase.transform.position += new Vector3(0, dif.y ,0);
		// Keeping the latest delta lets onUpdate continue the motion after release.
		velocity = dif.y;
	}

	/// <summary>
	/// Only a unitBoxCard sender raises onPressedCardEvent; other senders are ignored.
	/// </summary>
	private void card_onPressed (Control sender)
	{
		if (sender != null) {
			var card = sender as unitBoxCard;
			if (card != null) {
				if (onPressedCardEvent != null) {
					onPressedCardEvent (card.UnitData.UnitID, card);
				}
				return;
			}
		}
	}
	
	private void card_onTaped (Control sender, int id, int status)
	{
		if (sender != null) {
			var card = sender as unitBoxCard;
			if (card != null) {
				// Steps 3 and 5 accept a tap only on the card at one lastIndex per sub-step, e.g.
				// step 5 sub-step 13 accepts only index 2 and sets isTutorialTap; other sub-steps
				// of those steps drop the tap, and other steps pass. lastIndex is the sorted grid
				// slot set by DressFunc.
				if (UsrData.LocalSettings.isTutorial) {

					if(UsrData.LocalSettings.TutorialStep2 == 3) {
						if(UsrData.LocalSettings.TutorialSubStep == 4) {
							if(card.lastIndex != 1) {
								return;
							}
						} else if(UsrData.LocalSettings.TutorialSubStep == 5) {
							if(card.lastIndex != 7) {
								return;
							}
						} else {
							return;
						}
					} else if(UsrData.LocalSettings.TutorialStep2 == 5) {
						if(UsrData.LocalSettings.TutorialSubStep == 5) {
							if(card.lastIndex != 6) {
								return;
							}
						} else if(UsrData.LocalSettings.TutorialSubStep == 13) {
							if(card.lastIndex != 2) {
								return;
							}
							ui_root.instance.isTutorialTap = true;
						} else if(UsrData.LocalSettings.TutorialSubStep == 14) {
							if(card.lastIndex != 3) {
								return;
							}
							ui_root.instance.isTutorialTap = true;
						} else if(UsrData.LocalSettings.TutorialSubStep == 15) {
							if(card.lastIndex != 4) {
								return;
							}
							ui_root.instance.isTutorialTap = true;
						} else if(UsrData.LocalSettings.TutorialSubStep == 16) {
							if(card.lastIndex != 5) {
								return;
							}
							ui_root.instance.isTutorialTap = true;
						} else {
							return;
						}
					}
				}

				if (onSelectCardEvent != null) {
					onSelectCardEvent (card.UnitData.UnitID, card);
				}
				return;
			}
		}
	}

	private void initViewport ()
	{
	}

	private void updateViewport ()
	{
	}

	/// <summary>
	/// Extra vertical offset added to end and fed to the scrollbar; showBox resets it to 0.
	/// </summary>
	private float coordinateY = 0f;


	/// <summary>
	/// Set by sortFunc and copied to each card's StatusValue by DressFunc.
	/// </summary>
	private SortDialog.eResult lastSort;

	/// <summary>
	/// Collects non-null units that are not isDevelop, from tutorial_list during the tutorial or
	/// UsrData.Unit.Data otherwise, in source order; ordering happens later in sort.
	/// </summary>
	public List<pot.UsrUnitData> getUnitDataByOder(SortDialog.eResult eSort) {
		
		var ls = new List<pot.UsrUnitData>();
		
		if (UsrData.LocalSettings.isTutorial) {
			foreach (var unitDataCard in tutorial_list) {
				if (unitDataCard == null || unitDataCard.isDevelop) {
					continue;
				}
				ls.Add(unitDataCard);
			}
		} else {
			foreach (var unitDataCard in pot.UsrData.Unit.Data) {
				if (unitDataCard == null || unitDataCard.isDevelop) {
					continue;
				}
				ls.Add(unitDataCard);
			}
		}
		return ls;
		
	}

	/// <summary>
	/// The list is stored as tutorial_list, which is read only while the tutorial is active.
	/// </summary>
	public void showBox (int line, int box, SortDialog.eResult eSort, List<pot.UsrUnitData> list)
	{
		tutorial_list = list;
		showBox (line, box, eSort);
	}

	public void showBox (int line, int box, SortDialog.eResult eSort)
	{
		line_cards = line;
		coordinateY = 0f;

		showBoxMultiple (line, box, eSort, coordinateY);
	}


	public void showBoxMultiple (int line, int box, SortDialog.eResult eSort, float cY, List<pot.UsrUnitData> list)
	{
		tutorial_list = list;
		showBoxMultiple (line, box, eSort, cY);
	}


	/// <summary>
	/// Cards are appended to cardList and materialList without removing earlier ones, so a second
	/// call adds another set.
	/// </summary>
	public void showBoxMultiple (int line, int box, SortDialog.eResult eSort, float cY)
	{
		line_cards = line;
		coordinateY = cY;

		var unitDatas = getUnitDataByOder(eSort);

		var cardCount = 0;
		var index = 0;

		var drawPos = StartDrawPos;
		end = drawPos;

		foreach (var data in unitDatas) {
			#region Unit Box

			var card = Instantiate (this.unitBoxCard) as GameObject;
			card.transform.parent = itemBase.transform;
			card.transform.localPosition = drawPos;
			card.layer = itemBase.layer;

			// Only direct children get itemBase's layer; deeper descendants keep the prefab's
			// layer.
			for (int i = 0, n = card.transform.childCount; i < n; ++i) {
				var child = card.transform.GetChild (i);
				child.gameObject.layer = itemBase.layer;
			}

			var boxCard = card.GetComponent<unitBoxCard> ();
			boxCard.UnitData = data;
			boxCard.lastIndex = index++;
			// Each card reports to the box's own handlers, so dragging on a card scrolls the whole
			// box.
			boxCard.controlOnPressed += this.onPressed;
			boxCard.controlOnReleased += this.onReleased;
			boxCard.controlOnMoved += this.onMoved;	
			boxCard.controlOnTaped += this.onTaped;
			boxCard.onTapedEvent += card_onTaped;

			cardList.Add (boxCard);

			#endregion

			drawPos.x += CardShiftX;

			// With six per row, the sixth card wraps cardCount to 0, moving the next slot to the
			// row start one row lower.
			cardCount = (cardCount + 1) % line_cards;
			if (cardCount == 0) {
				drawPos.x = StartDrawPos.x;
				drawPos.y += CardShiftY;
			}
		}

		#region Material Cards

		if (ccMaterialCard != null) {
			foreach (var uud in UsrData.CcMaterial.Data) {

				if (uud == null)
					continue;
				if ((int)uud.Id == 0 || uud.Num <= 0)
					continue;

				var card = CcMaterialCard.show (ccMaterialCard, uud);
				card.transform.parent = itemBase.transform;
				card.transform.localPosition = drawPos;
				card.gameObject.layer = itemBase.layer;

				card.TapControl.controlOnPressed += this.onPressed;
				card.TapControl.controlOnReleased += this.onReleased;
				card.TapControl.controlOnMoved += this.onMoved;	
				card.TapControl.controlOnTaped += onTaped;
				card.TapControl.onTapedEvent += card_onTaped;
				materialList.Add (card);

				drawPos.x += CardShiftX;

				cardCount = (cardCount + 1) % line_cards;
				if (cardCount == 0) {
					drawPos.x = StartDrawPos.x;
					drawPos.y += CardShiftY;
				}
			}
		}

		#endregion

		#region ScrollBar range

		// Integer division gives rows rounded up: 13 cards at 6 per row is (13 + 5) / 6 = 3, so
		// end.y = −(−5 − 42 + 28) = 19 before coordinateY; the sort call below recomputes end in
		// DressFunc.
		end.y = -(end.y  // ここは座標
		          - (TotalCardCount + (line_cards - 1)) / line_cards * 14f + 28f
		          );
		end.y += coordinateY;

		if (scrollbar != null) {
			// DressFunc's ScrollBarRefresh later re-runs Init in its two-argument form with the
			// recomputed range.
			scrollbar.Init (26f + ScrollRange - coordinateY * 2f, 26f - coordinateY * 2f ,coordinateY);
		}

		#endregion

		// Sorting by the saved mode also lays out every card and refreshes the scrollbar.
		sort(pot.UsrData.LocalSettings.UsrCardSortMode);

		if (ui_root.instance != null && ui_root.instance.commonButtons != null) {
			ui_root.instance.commonButtons.SortMode = pot.UsrData.LocalSettings.UsrCardSortMode;
		}
	}


	/// <summary>
	/// Greys each unit card whose UnitData is == to a listed unit; other cards keep their state,
	/// and null does nothing.
	/// </summary>
	public List<pot.UsrUnitData> GrayedCardList {
		set {
			if (value == null)
				return;
			foreach (var unit in value) {
				foreach (var card in CardList) {
					if (unit == card.UnitData) {
						card.Grayed = true;
					}
				}
			}
		}
	}

	public void setGrayedCard (bool flag, pot.UsrUnitData unit)
	{
		if (unit == null)
			return;
		foreach (var card in CardList) {
			if (unit == card.UnitData) {
				card.Grayed = flag;
			}
		}
	}

	public void setGrayedCardList (bool falg, List<pot.UsrUnitData> list)
	{
		// Clearing first leaves only the given units greyed.
		ClearGrayedCard ();
		GrayedCardList = list;
	}

	public void ClearGrayedCard ()
	{
		foreach (var card in CardList) {
			card.Grayed = false;
		}
	}

	public void sort (SortDialog.eResult eSort)
	{
		sortFunc (eSort);
		DressFunc ();
	}

	private int cmp_favorite(unitBoxCard a, unitBoxCard b)
	{
		int g0 = a.UnitData.Favorite ? 1 : 0;
		int g1 = b.UnitData.Favorite ? 1 : 0;
		return g1 - g0;
	}

	private int cmp_date(unitBoxCard a, unitBoxCard b)
	{
		return (b.UnitData.GetDate == a.UnitData.GetDate) ? 0 : (b.UnitData.GetDate > a.UnitData.GetDate) ? 1 : -1;
	}

	private int cmp_attribute(unitBoxCard a, unitBoxCard b)
	{
		return (int)a.UnitData.MstUnitData.Zokusei - (int)b.UnitData.MstUnitData.Zokusei;
	}

	private int cmp_rarity(unitBoxCard a, unitBoxCard b)
	{
		return (int)a.UnitData.MstUnitData.Rarity - (int)b.UnitData.MstUnitData.Rarity;
	}

	private int cmp_number(unitBoxCard a, unitBoxCard b)
	{
		return a.UnitData.MstUnitData.Number - b.UnitData.MstUnitData.Number;
	}

	private int cmp_index(unitBoxCard a, unitBoxCard b)
	{
		return a.lastIndex - b.lastIndex;
	}

	public void sortFunc (SortDialog.eResult eSort)
	{
		// Only cardList is reordered and ties fall back to Number ascending; level, HP, attack,
		// defense, speed, range, rarity and date put the largest first, cost, attribute and type
		// the smallest, and an unlisted mode leaves the order unchanged.
		lastSort = eSort;
		switch (eSort) {
		case SortDialog.eResult.favorite:
			cardList.Sort (
				(unitBoxCard a, unitBoxCard b) => {
					int ret = cmp_favorite(a, b);
					if(ret == 0) {
						ret = a.Number - b.Number;
					}
					return ret;
				}
			);
			break;
		case SortDialog.eResult.acquisitionDate:
			cardList.Sort (
				(unitBoxCard a, unitBoxCard b) => {
					int ret = cmp_date(a, b);
					if(ret == 0) {
						ret = a.Number - b.Number;
					}
					return ret;
				}
			);
			break;
		case SortDialog.eResult.rarity:
			cardList.Sort (
				(unitBoxCard a, unitBoxCard b) => {
					int ret = cmp_rarity(b, a);
					if(ret == 0) {
						ret = a.Number - b.Number;
					}
					return ret;
				}
			);
			break;
		case SortDialog.eResult.level:
			cardList.Sort (
				(unitBoxCard a, unitBoxCard b) => {
					int ret = b.UnitData.Level - a.UnitData.Level;
					if(ret == 0) {
						ret = a.Number - b.Number;
					}
					return ret;
				}
			);
			break;
		case SortDialog.eResult.cost:
			cardList.Sort (
				(unitBoxCard a, unitBoxCard b) => {
					int ret = a.UnitData.Cost - b.UnitData.Cost;
					if(ret == 0) {
						ret = a.Number - b.Number;
					}
					return ret;
				}
			);
			break;
		case SortDialog.eResult.attribute:
			cardList.Sort (
				(unitBoxCard a, unitBoxCard b) => {
					int ret = cmp_attribute(a, b);
					if(ret == 0) {
						ret = a.Number - b.Number;
					}
					return ret;
				}
			);
			break;

		case SortDialog.eResult.hp:
			cardList.Sort (
				(unitBoxCard a, unitBoxCard b) => {
					int ret = b.UnitData.Ability.Hp - a.UnitData.Ability.Hp;
					if(ret == 0) {
						ret = a.Number - b.Number;
					}
					return ret;
				}
			);
			break;
			
		case SortDialog.eResult.attack:
			cardList.Sort (
				(unitBoxCard a, unitBoxCard b) => {
					int ret = b.UnitData.Ability.Attack - a.UnitData.Ability.Attack;
					if(ret == 0) {
						ret = a.Number - b.Number;
					}
					return ret;
				}
			);
			break;
			
		case SortDialog.eResult.defense:
			cardList.Sort (
				(unitBoxCard a, unitBoxCard b) => {
					int ret = b.UnitData.Ability.Defence - a.UnitData.Ability.Defence;
					if(ret == 0) {
						ret = a.Number - b.Number;
					}
					return ret;
				}
			);
			break;

		case SortDialog.eResult.type:
			cardList.Sort (
				(unitBoxCard a, unitBoxCard b) => {
					int ret = (int)a.UnitData.MstUnitData.Type - (int)b.UnitData.MstUnitData.Type;
					if(ret == 0) {
						ret = a.Number - b.Number;
					}
					return ret;
				}
			);
			break;

		case SortDialog.eResult.range:
			cardList.Sort (
				(unitBoxCard a, unitBoxCard b) => {
					int ret = (int)(b.UnitData.MstUnitData.AttackRange - a.UnitData.MstUnitData.AttackRange);
					if(ret == 0) {
						ret = a.Number - b.Number;
					}
					return ret;
				}
			);
			break;
			
		case SortDialog.eResult.speed:
			cardList.Sort (
				(unitBoxCard a, unitBoxCard b) => {
					int ret = b.UnitData.Ability.Speed - a.UnitData.Ability.Speed;
					if(ret == 0) {
						ret = a.Number - b.Number;
					}
					return ret;
				}
			);
			break;

		}
	}

	/// <summary>
	/// Renumbers lastIndex to the grid slot, places unit then material cards row by row from
	/// StartDrawPos, and recomputes end with 8.3 per row: 13 cards at 6 per row gives end.y = −(−5
	/// − 24.9 + 16.6) = 13.3, plus coordinateY.
	/// </summary>
	public void DressFunc ()
	{
		var count2 = 0;
		var index = 0;

		var StartDrawPos = this.StartDrawPos;
		var drawPos = StartDrawPos;

		end = drawPos;
		end.y = -(end.y
		          - (TotalCardCount + (line_cards - 1)) / line_cards * -CardShiftY + (8.3f * 2)
		          );
		end.y += coordinateY;

		foreach (var card in cardList) {
			#region Unit Box
			
			card.lastIndex = index++;
			card.gameObject.transform.localPosition = drawPos;

			card.StatusValue = lastSort;
			
			#endregion
			
			drawPos.x += CardShiftX;
			
			count2 = (count2 + 1) % line_cards;
			if (count2 == 0) {
				drawPos.x = StartDrawPos.x;
				drawPos.y += CardShiftY;
			}
		}

		#region Material Cards
		
		// Material cards continue from the slot and column count left by the last unit card.
		foreach (var card in materialList) {
			
			card.transform.localPosition = drawPos;
			
			drawPos.x += CardShiftX;
			
			count2 = (count2 + 1) % line_cards;
			if (count2 == 0) {
				drawPos.x = StartDrawPos.x;
				drawPos.y += CardShiftY;
			}
		}
		
		#endregion
		
		#region ScrollBar range
		ScrollBarRefresh ();
		#endregion
	}

	public void ScrollBarRefresh ()
	{
		if (scrollbar != null) {
			scrollbar.Init (26f + ScrollRange - coordinateY * 2f, 26f - coordinateY * 2f );
		}
	}

	/// <summary>
	/// Reassigns each card its own UnitData so the UnitData setter runs again.
	/// </summary>
	public void FavoriteChk ()
	{
		foreach (var card in cardList) {
			var unitData = card.UnitData;
			card.UnitData = unitData;
		}
	}


	/// <summary>
	/// Pending cards get GrayedChange(flag) and Selected cards the opposite; cards in other phases
	/// are untouched.
	/// </summary>
	public void PartyComplete (bool flag)
	{
		foreach (var card in cardList) {
			if (card.Cond == global::unitBoxCard.CardPhase.Pending) {
				card.GrayedChange (flag);
			}
			if (card.Cond == global::unitBoxCard.CardPhase.Selected) {
				card.GrayedChange (!flag);
			}
		}
	}
}
