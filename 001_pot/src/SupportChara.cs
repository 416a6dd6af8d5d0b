using UnityEngine;
using pot;

/// <summary>
/// Drives the support character sprite animation each frame; support_chara_sprite has to be
/// assigned before the first Update.
/// </summary>
public class SupportChara : MonoBehaviour {
	
	[SerializeField] SpriteRenderer sprite_renderer		= null;
	
	[SerializeField] CharaSprite support_chara_sprite	= null;
	
	
	
	public CharaSprite SupportCharaSprite
	{
		get{ return support_chara_sprite; }
		set{ support_chara_sprite = value; }
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		support_chara_sprite.doUpdateSprite( Time.deltaTime );
	}
}
