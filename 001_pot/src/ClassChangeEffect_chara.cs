/*
 * Plays a character portrait animation through the same "state" Animator integer and adds black
 * variants that write 4 to 6. The show overload that takes a unit sets the doll sprite and the
 * status that Start will apply. Because of this, the caller chooses the opening status before the
 * first frame runs.
 */
using UnityEngine;

public class ClassChangeEffect_chara : MonoBehaviour
{
	public enum eStatus {
		_none,
		show,
		stay,
		black,
		black_stay,
		black_out,
		close_out,
		end,
	}
	eStatus		status;
	/// <summary>
	/// Start applies this status. It stays show when the plain show overload is used.
	/// </summary>
	eStatus init_status = eStatus.show;

	public enum eResult {
		_none_,
	}

	public Animator animator;
	public SpriteRenderer chara_sprite;

	eResult		_result;


	/// <summary>
	/// The guards match ClassChangeEffect: nothing happens without an animator or on a repeated
	/// value, and speed is reset to 1 before "state" is written. _none and end both write 0.
	/// </summary>
	public eStatus AnimeState {
		get {
			return status;
		}
		set {
			if( animator == null ) {
				return;
			}
			if( status == value ) {
				return;
			}

			status	= value;

			if( animator.speed != 1 ) {
				animator.speed	= 1;
			}

			switch( status ) {
				case eStatus._none:
					animator.SetInteger( "state", 0 );
				break;
				case eStatus.show:
					animator.SetInteger( "state", 1 );
				break;
				case eStatus.stay:
					animator.SetInteger( "state", 2 );
				break;
				case eStatus.close_out:
					animator.SetInteger( "state", 3 );
				break;
				case eStatus.black:
					animator.SetInteger("state",4);
				break;
				case eStatus.black_stay:
					animator.SetInteger("state",5);
				break;
				case eStatus.black_out:
					animator.SetInteger("state",6);
				break;
				case eStatus.end:
					animator.SetInteger( "state", 0 );
				break;
			}
		}
	}

	public void Show()
	{
		AnimeState = eStatus.show;
	}

	public void ShowEnd()
	{
		AnimeState = eStatus.stay;	

	}

	public void BlackShowEnd()
	{
		AnimeState = eStatus.black_stay;
	}

	public void BlackCloseEnd()
	{
		AnimeState = eStatus.stay;
	}

	public void Close()
	{
		AnimeState = eStatus.close_out;
	}

	public void CloseEnd()
	{
		AnimeState = eStatus.end;
	}

	public static ClassChangeEffect_chara show(GameObject prefab)
	{
		GameObject obj	= Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		ClassChangeEffect_chara effect	= obj.GetComponent<ClassChangeEffect_chara>();
		return	effect;
	}
	public static ClassChangeEffect_chara show(GameObject prefab , pot.MstUnitData baseUnit,eStatus start_status)
    {
		GameObject obj	= Instantiate(prefab) as GameObject;
		ClassChangeEffect_chara effect	= obj.GetComponent<ClassChangeEffect_chara>();
		// ui_classChange_result requests loading of both units' dolls before it calls this
		// overload.
		effect.chara_sprite.sprite = RuntimeData.GetDollSprite(baseUnit.Id).Sprite;
		effect.init_status = start_status;
		return effect;
	}

	public void destroy()
	{
		Destroy(this.gameObject);
	}

	public bool isEnd {
		get {
			return (status == eStatus.end);
		}
	}

	public eResult result {
		get {
			return _result;
		}
	}

	// Use this for initialization
	void Start ()
	{
		// show sets init_status after Instantiate. Start runs later, so the chosen status
		// overrides the default.
		AnimeState	= init_status;
	}
	
	public void Init()
	{

	}	
}
