/*
 * Shows one day of the login bonus board. Init writes the day label and spawns a visual for the
 * reward under bonus_parent, choosing the path by item kind. Unit and spirit kinds build a card
 * through CardPrefab. Currency kinds and the material kind set an amount on their icon, and any
 * other kind falls back to the unknown prefab. Every branch hides touch_control and keeps the
 * spawned object in card_object, which GetImageName and ChangeBigIcon later search by child name.
 */
using UnityEngine;
using pot;

public class LoginBonusCard : MonoBehaviour {
	[SerializeField]
	private GameObject			cardPrefab;
	[SerializeField]
	private GameObject			coinPrefab;
	[SerializeField]
	private GameObject			stonePrefab;
	[SerializeField]
	private GameObject			ticketPrefab;
	[SerializeField]
	private GameObject			mapPrefab;
	[SerializeField]
	private GameObject			ccMaterialPrefab;
	[SerializeField]
	private GameObject			gachaPointPrefab;
	[SerializeField]
	private GameObject			unknownPrefab;
	[SerializeField]
	private GameObject			stampAnimPrefab;
	[SerializeField]
	private Transform			bonus_parent;
	[SerializeField]
	private Transform			stamp_anim_parent;
	[SerializeField]
	private Control				touch_control;
	[SerializeField]
	private GameObject			stamp;
	[SerializeField]
	private TextMesh			day_text;

	private int					day;
	private GameObject			card_object;
	private bool				stamp_anime = false;

	public int		Day { get { return day; } }

	public static LoginBonusCard show(GameObject prefab, UsrItemContainer item, int day)
	{
		GameObject HotelObject = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		LoginBonusCard loginBonusCard = HotelObject.GetComponent<LoginBonusCard>();

		loginBonusCard.Init(item, day);
		return loginBonusCard;
	}

	/// <summary>
	/// day is stored even for a null item, so Day stays usable, but no label or visual is built and
	/// card_object stays null.
	/// </summary>
	public void Init(UsrItemContainer item, int day)
	{
		this.day = day;
		if (item == null)
		{
			return;
		}

		day_text.text = string.Format(MstData.LibraryTextData["dt5301"], day);

		switch (item.itemKind)
		{
			case ItemKind.map:
			case ItemKind.rare_map:
				// The map, currency and unknown branches neither zero the local position nor copy
				// the layer, unlike the card and material branches.
				GameObject mapObj = GameObject.Instantiate(GetCreatePrefab(item.itemKind)) as GameObject;
				mapObj.transform.parent = bonus_parent;
				touch_control.gameObject.SetActive (false);
				card_object = mapObj;
				break;
			case ItemKind.unit:
			case ItemKind.spirit_N:
			case ItemKind.spirit_R:
			case ItemKind.spirit_HR:
			case ItemKind.spirit_SR:
			case ItemKind.spirit_SP:
				CardPrefab card = CardPrefab.show(cardPrefab, item.unitData);
				card.ColliderHit = false;
				card.transform.parent = bonus_parent;
				card.transform.localPosition = Vector3.zero;
				GameObjectCommon.ChildLayerUnifyAll (card.gameObject, gameObject.layer);
				touch_control.gameObject.SetActive (false);
                card_object = card.gameObject;
				break;
			case ItemKind.stone:
			case ItemKind.coin:
			case ItemKind.gacha_ticket:
			case ItemKind.gacha_point:
				GameObject obj = GameObject.Instantiate(GetCreatePrefab(item.itemKind)) as GameObject;
				obj.transform.parent = bonus_parent;
				ItemIcon itemIcon = obj.GetComponent<ItemIcon>();
				itemIcon.Value = item.itemAmount;
				touch_control.gameObject.SetActive (false);
				card_object = obj;
				break;
			case ItemKind.cc_material:
				var material_obj = GameObject.Instantiate(GetCreatePrefab(item.itemKind)) as GameObject;
				material_obj.transform.parent = bonus_parent;
				material_obj.transform.localPosition = Vector3.zero;
				GameObjectCommon.ChildLayerUnifyAll (material_obj, gameObject.layer);
				material_obj.GetComponent<CCMaterialIcon>().SetSprite(item.CcMaterialType);
				material_obj.GetComponent<CCMaterialIcon>().Value = item.itemAmount;
				touch_control.gameObject.SetActive (false);
				card_object = material_obj;
				break;
			default:
				GameObject unknownObj = GameObject.Instantiate(GetCreatePrefab(item.itemKind)) as GameObject;
				unknownObj.transform.parent = bonus_parent;
				touch_control.gameObject.SetActive (false);
				card_object = unknownObj;
				break;
		}
	}

	/// <summary>
	/// Spirit kinds have no entry here and would get unknownPrefab, but Init sends them down the
	/// card path instead.
	/// </summary>
	public GameObject GetCreatePrefab(pot.ItemKind kind)
	{
		switch (kind)
		{
			case ItemKind.coin:
				return coinPrefab;
			case ItemKind.stone:
				return stonePrefab;
			case ItemKind.cc_material:
				return ccMaterialPrefab;
			case ItemKind.gacha_ticket:
				return ticketPrefab;
			case ItemKind.map:
			case ItemKind.rare_map:
				return mapPrefab;
			case ItemKind.gacha_point:
				return gachaPointPrefab;
			case ItemKind.unit:
				return cardPrefab;
			default:
				return unknownPrefab;
		}
	}

	/// <summary>
	/// Gives the name of the child under card_object whose sprite can be swapped. The material kind
	/// reuses the coin name. A kind with no entry returns an empty string, which makes GetImageName
	/// and ChangeBigIcon return early.
	/// </summary>
	public string GetImageObjectName(pot.ItemKind kind)
	{
		switch (kind)
		{
		case ItemKind.coin:
			return "present_01_coin";
		case ItemKind.stone:
			return "present_01_seikonseki";
		case ItemKind.cc_material:
			return "present_01_coin";
		case ItemKind.gacha_ticket:
			return "present_01_ticket";
		case ItemKind.map:
		case ItemKind.rare_map:
			return "present_01_map";
		case ItemKind.gacha_point:
			return "present_01_gatyapoint";
		case ItemKind.unit:
			return "Nomal"; // カードの場合はぴったりあったoffset的なので保険
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Needs Init to have built card_object. Returns that child's current sprite name, or an empty
	/// string if the kind has no child name.
	/// </summary>
	public string GetImageName(pot.ItemKind kind)
	{
		string image_name = GetImageObjectName(kind);
		if (image_name == string.Empty)
		{
			return string.Empty;
		}

		// FindChild returns null for a missing child, which the null check below handles.
		var sprite_object = card_object.transform.FindChild(image_name);
		if (sprite_object == null)
		{
			return string.Empty;
		}
		return sprite_object.GetComponent<SpriteRenderer>().sprite.name;
	}

	/// <summary>
	/// The new sprite's child is scaled to 0.5 on x and y, so an image 2 units wide is drawn 1 unit
	/// wide.
	/// </summary>
	public void ChangeBigIcon(pot.ItemKind kind, Sprite image)
	{
		string image_name = GetImageObjectName(kind);
		if (image_name == string.Empty)
		{
			return;
		}

		var sprite_object = card_object.transform.FindChild(image_name);
		if (sprite_object == null)
		{
			return;
		}

		sprite_object.GetComponent<SpriteRenderer>().sprite = image;
		sprite_object.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
	}

	/// <summary>
	/// Returns false when no stamp object is assigned. Otherwise it is true once the stamp is
	/// active or an animation has begun.
	/// </summary>
	public bool isStamp
	{
		get
		{
			if (stamp == null)
			{
				return false;
			}
			return stamp.activeSelf || stamp_anime;
		}
	}

	public void SetStamp()
	{
		stamp.SetActive(true);
	}

	/// <summary>
	/// stamp_anime is set first, so isStamp turns true at once, before the animation finishes. The
	/// animation sits at z -2 under bonus_parent.
	/// </summary>
	public void StampAnime()
	{
		stamp_anime = true;
		GameObject HotelObject = GameObject.Instantiate(stampAnimPrefab) as GameObject;
		HotelObject.transform.parent = bonus_parent;
		HotelObject.transform.localPosition = new Vector3(0.0f, 0.0f, -2.0f);
	}
}
