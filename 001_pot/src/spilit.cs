/*
 * Moves this object in a straight line from its start position to the tubo's local position over
 * span seconds. tuboOpen opens the tubo and may play a sound. EndEvent passes the stored item and
 * attribute to onAddItem and bcp to onAddEnd, then hides itself and closes the tubo. Item and
 * Attribute are write-only, so they must be set before EndEvent.
 */
using UnityEngine;

public class spilit : MonoBehaviour
{
	[SerializeField]
	public tubo tubo;
	private float time;
	
	[SerializeField]
	public SpriteRenderer chara_sprite;
	
	private pot.CharaAttributeKind _attribute;
	private pot.UsrItemContainer _item;
	
	// Use this for initialization
	void Start()
	{
		time = 0;
		startPos = transform.localPosition;
		Vector3 v = tubo.transform.localPosition - transform.localPosition;
		// Example: start (0,0) and tubo (10,5) with span 5 give a velocity of (2,1) per second.
		verocity = v / span;
	}
	
	private Vector3 startPos;
	private Vector3 verocity = new Vector3(1,1,0);
	
	[SerializeField]
	private float span = 5f;
	
	// Update is called once per frame
	void Update()
	{
		Vector3 pos = transform.localPosition;
		pos.x = verocity.x * time;
		pos.y = verocity.y * time;
		pos.z = 0;
		
		transform.localPosition = pos + startPos;
		
		// Clamping time to span holds the sprite on the tubo once it arrives, and keeps it from
		// overshooting.
		time = Mathf.Clamp( time + Time.deltaTime, 0, span );
	}
	
	public void tuboOpen()
	{
		tubo.open();
		if( se_sound ) ui_root.instance.SE( "61_魂獲得音" );
	}
	
	public bool se_sound = true;
	
	/// @brief 属性のセッター
	public pot.CharaAttributeKind Attribute
	{
	    set
		{
			_attribute = value;
	    }
	}
	
	/// @brief アイテムのセッター
	public pot.UsrItemContainer Item
	{
	    set
		{
			_item = value;
	    }
	}
	
	public MainUpdate.AddItem onAddItem;
	public MainUpdate.AddEnd onAddEnd;
	public BaseCharaPrefab bcp;
	
	public void EndEvent()
	{
		if( onAddItem != null )
		{
			onAddItem( _item, _attribute );
		}
		if( onAddEnd != null )
		{
			onAddEnd( bcp );
		}
		gameObject.SetActive( false );
		tubo.close();
	}
}
