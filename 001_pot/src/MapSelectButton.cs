/*
 * A TextButton whose sprite tracks a locked, open or clear state. icons is indexed by the enum
 * value, so it needs those three sprites in that order.
 */
using UnityEngine;

public class MapSelectButton : TextButton
{
	public enum eState{
		locked = 0,
		open = 1,
		clear = 2,
	}
	
	[SerializeField]
	private SpriteRenderer button_sprite = null;
	
	[SerializeField]
	private Sprite[] icons;
	
	public Sprite sprite {
		get{
			return button_sprite.sprite;
		}
		set{
			button_sprite.sprite = value;	
		}
	}
	
	[SerializeField]
	private eState _state;
	public eState state {
		set{
			_state = value;
			sprite = icons[(int)_state];
		}
		get{
			return _state;
		}
	}
	
	public override void onStart()
	{
		state = _state;
		base.onStart();
	}
}
