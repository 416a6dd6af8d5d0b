/*
 * Shows a treasure box that opens to reveal one acquired item. The static show spawns the prefab
 * and calls Init, which takes the item's container kind to choose the wood, bronze, silver or gold
 * sprite set and spawns an AcquireCard under item_parent. The animeState setter drives the
 * Animator's integer "state" parameter. Anime_* methods advance that state, and BoxAnime_* methods
 * set the box sprite to frame 0, 1 or 2 of the chosen set. isEnd becomes true once the end state
 * is set, and setting end also freezes the Animator by zeroing its speed.
 */
using UnityEngine;

public class AcquireTreasureBox : MonoBehaviour {
	public enum AnimeState
	{
		_none_,
		open,
		show,
		stay,
		end,
	};

	[SerializeField] private GameObject acquireCardPrefab;
	[SerializeField] private GameObject coinPrefab;
	[SerializeField] private GameObject stonePrefab;
	[SerializeField] private GameObject ticketPrefab;
	[SerializeField] private GameObject mapPrefab;
	[SerializeField] private GameObject ccMaterialPrefab;
	[SerializeField] private GameObject unknownPrefab;

	[SerializeField] private Sprite[] wood_sprite;
	[SerializeField] private Sprite[] bronze_sprite;
	[SerializeField] private Sprite[] silver_sprite;
	[SerializeField] private Sprite[] gold_sprie;

	[SerializeField] private Transform item_parent;

	[SerializeField] private Animator _animator;

	[SerializeField] private SpriteRenderer box_sprite;

	AcquireCard acquire_card;
	/// <summary>
	/// Stays silver until Init reads the kind from a non-null item.
	/// </summary>
	pot.ContainerKind container_kind = pot.ContainerKind.silver;

	public AcquireCard Card { get{ return acquire_card; } }

	pot.UsrItemContainer item_data;
	public pot.UsrItemContainer ItemData { get { return item_data; } }

	/// <summary>
	/// Returns null, which leaves the renderer with no sprite, when the chosen array has too few
	/// entries; a two-sprite set gives null for i = 2.
	/// </summary>
	private Sprite GetContainerSprite(int i) {
		Sprite[] sprites = GetContainerSpriteArray(container_kind);
		if(sprites.Length <= i) {
			return null;
		}
		return sprites[i];
	}
	/// <summary>
	/// _none_ and any kind not listed here fall back to the wood set.
	/// </summary>
	private Sprite[] GetContainerSpriteArray(pot.ContainerKind kind) {
		switch(kind) {
		case pot.ContainerKind._none_:
		case pot.ContainerKind.wood:
			return wood_sprite;
		case pot.ContainerKind.bronze:
			return bronze_sprite;
		case pot.ContainerKind.silver:
			return silver_sprite;
		case pot.ContainerKind.gold:
			return gold_sprie;
		}
		
		return wood_sprite;
	}
	AnimeState _anime_state = AnimeState._none_;
	public AnimeState animeState {
		set {
			_anime_state = value;
			switch(_anime_state) {
			case AnimeState._none_:
				_animator.SetInteger("state",0);
				break;
			case AnimeState.open:
				_animator.SetInteger("state",1);
				break;
			case AnimeState.show:
				_animator.SetInteger("state",2);
				break;
			case AnimeState.stay:
				_animator.SetInteger("state",3);
				break;
			// end sets no Animator state; stopping the Animator holds it on its current frame.
			case AnimeState.end:
				_animator.speed = 0.0f;
				break;
			}
		}
	}

	public void AnimeStart() {
		animeState = AnimeState.open;
	}
	public void Anime_OpenEnd() {
		animeState = AnimeState.show;
	}
	public void Anime_ShowEnd() {
		animeState = AnimeState.end;
	}

	public void BoxAnime_1() {
		box_sprite.sprite = GetContainerSprite(0);
	}
	public void BoxAnime_2() {
		box_sprite.sprite = GetContainerSprite(1);
	}
	public void BoxAnime_3() {
		box_sprite.sprite = GetContainerSprite(2);
	}

	// アニメ終了
	public bool isEnd {
		get{
			return _anime_state == AnimeState.end;
		}
	}

	public static AcquireTreasureBox show(GameObject prefab, pot.UsrItemContainer item, Control.controlTouchEvent move_event) {
		GameObject obj = Instantiate(prefab) as GameObject;
		AcquireTreasureBox card = obj.GetComponent<AcquireTreasureBox>();
		card.Init(item, move_event);
		return card;
	}	
	/// <summary>
	/// A null item returns at once, so item_data, Card and the box sprite keep their previous
	/// values.
	/// </summary>
	public void Init(pot.UsrItemContainer item, Control.controlTouchEvent move_event) {
		
		if(item == null) {
			return;
		}
		item_data = item;
		container_kind = item.containerKind;

		box_sprite.sprite = GetContainerSprite(0);

		if(item == null) {
			return;
		}

		acquire_card = AcquireCard.show(acquireCardPrefab, item, move_event);
		acquire_card.transform.parent = item_parent;
		acquire_card.transform.localPosition = Vector3.zero;
		// Every object under the spawned card gets this box's layer, so the card's whole hierarchy
		// shares it.
		GameObjectCommon.ChildLayerUnifyAll(acquire_card.gameObject, gameObject.layer);
	}
}
