/*
 * Plays a class-change card animation by writing an Animator integer named "state", using values 0
 * to 3. The static show overloads instantiate the prefab, and the richer overload also fills the
 * cards list with material sprites. Start moves to card_show, and the public parameterless methods
 * move the animation on to later statuses. A caller polls isEnd and then calls destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClassChangeEffect : MonoBehaviour
{
	public enum eStatus {
		_none,
		card_show,
		kaiten_show,
		close_out,
		end,
	}
	eStatus		status;

	public enum eResult {
		_none_,
	}

	public Animator animator;

	eResult		_result;


	/// <summary>
	/// A set is ignored when no animator is assigned or the value is unchanged, so "state" is
	/// written only on a real transition. Speed is reset to 1 first, so a slowed or paused animator
	/// resumes normally. Both _none and end write 0.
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
				case eStatus.card_show:
					animator.SetInteger( "state", 1 );
				break;
				case eStatus.kaiten_show:
					animator.SetInteger( "state", 2 );
				break;
				case eStatus.close_out:
					animator.SetInteger( "state", 3 );
				break;
				case eStatus.end:
					animator.SetInteger( "state", 0 );
				break;
			}
		}
	}

	public void CardShow()
	{
		AnimeState = eStatus.card_show;
	}

	public void CardShowEnd()
	{
		AnimeState = eStatus.kaiten_show;
	}

	public void KaitenShow()
	{
		AnimeState = eStatus.kaiten_show;	

	}

	public void KaitenShowEnd()
	{
		AnimeState = eStatus.close_out;
	}

	public void Close()
	{
		AnimeState = eStatus.close_out;
	}

	public void CloseEnd()
	{
		AnimeState = eStatus.end;
	}

	public static ClassChangeEffect show(GameObject prefab)
	{
		GameObject obj	= Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		ClassChangeEffect effect	= obj.GetComponent<ClassChangeEffect>();
		return	effect;
	}
	/// <summary>
	/// Sprites are gathered in material order and null entries are skipped. The list is then padded
	/// with null so that every card slot gets a value. For example, two materials and four cards
	/// give two sprites and two cleared cards. Materials beyond the card count are not shown.
	/// </summary>
	public static ClassChangeEffect show(GameObject prefab , pot.UsrUnitData baseUnit,List<pot.MstClassChangeListData> mateUnit)
    {
		GameObject obj	= Instantiate(prefab) as GameObject;
		ClassChangeEffect effect	= obj.GetComponent<ClassChangeEffect>();
        
        //マテリアルカードの画像データを格納
        List<Sprite> sprite_list = new List<Sprite>(); 
        
        foreach( pot.MstClassChangeListData data in mateUnit){
            if( data == null ) {
				continue;
			}
            sprite_list.Add(RuntimeData.GetCCMaterialCardSprite(data.ResName));

            
        }

        while(sprite_list.Count < effect.cards.Count) {
			sprite_list.Add(null);
        }


		for(int i=0 ; i<effect.cards.Count;i++){
            effect.cards[i].sprite = sprite_list[i];
		}
        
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
		
		
		// This runs before the first status is set, so the object's children are already handled
		// when card_show starts.
		CommonDialog.ChildUnifyChk(this.gameObject);

		AnimeState	= eStatus.card_show;
	}
	
	public void Init()
	{

	}

	/// <summary>
	/// These are inspector-assigned renderers. The richer show overload assigns their sprites by
	/// index.
	/// </summary>
	public List<SpriteRenderer> cards = new List<SpriteRenderer>();
}
