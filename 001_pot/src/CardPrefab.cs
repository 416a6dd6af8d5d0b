using UnityEngine;

/// <summary>
/// A unit's card as the party, detail and reward screens show it: the card picture and the level.
/// Blank shows the empty card. A card that follows a parent sprite (SetParentSprite) takes on its
/// transparency each time EnhanceTransparencyUpdate is called.
/// </summary>
public class CardPrefab : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer cardSprite;

	[SerializeField]
	private Sprite blankSprite;

	[SerializeField]
	private TextMesh levelText;

	/// <summary>
	/// The label of the unit's state (a friend's unit, in a party...).
	/// </summary>
	[SerializeField]
	public SpriteRenderer stateShow;

	private SpriteRenderer parentSprite;

	public static CardPrefab show(GameObject prefab, pot.UsrUnitData unit)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		CardPrefab card = go.GetComponent<CardPrefab>();
		card.Init(unit);
		return card;
	}

	public void Init(pot.UsrUnitData unit)
	{
		ResCardSprite sprite = RuntimeData.GetCardSprite(unit.MstID);
		cardSprite.sprite = (sprite != null) ? sprite.Sprite : blankSprite;
		levelText.text = string.Format("Lv{0}", unit.Level);
		levelText.gameObject.SetActive(true);
	}

	public void Blank()
	{
		cardSprite.sprite = blankSprite;
		levelText.gameObject.SetActive(false);
		stateShow.gameObject.SetActive(false);
	}

	/// <summary>
	/// Whether the card itself takes touches; off where the card lies on a control of its own.
	/// </summary>
	public bool ColliderHit
	{
		set
		{
			foreach (Collider2D c in GetComponentsInChildren<Collider2D>(true))
			{
				c.enabled = value;
			}
		}
	}

	public void SetParentSprite(SpriteRenderer parent)
	{
		parentSprite = parent;
	}

	public void EnhanceTransparencyUpdate()
	{
		if (parentSprite == null)
		{
			return;
		}
		float alpha = parentSprite.color.a;
		foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>(true))
		{
			Color c = r.color;
			c.a = alpha;
			r.color = c;
		}
	}
}
