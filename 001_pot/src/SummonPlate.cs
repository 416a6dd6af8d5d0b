/*
 * Builds one summon banner plate and animates it in and out through an Animator integer named
 * state. show picks the banner image: either the menu's content image, or one character intro
 * image together with a small animated character. It loads that image from a runtime asset bundle,
 * scales oversized images down and wires the touch handlers. Reaching end calls onCloseAnimeEvent,
 * and callers can poll isStay and isEnd.
 */
using UnityEngine;
using POpp = pot.CUIOperations;
public class SummonPlate : MonoBehaviour
{
	////////////////
	public delegate void CloseAnimeEvent();
	public enum eAnimeState
	{
		none ,
		stay ,
		show_right ,
		show_left,
		close_right , 
		close_left ,
		end
	}
	
	
	[SerializeField]
	Animator animator;
	
	[SerializeField]
	TextButton button;
	
	[SerializeField]
	sprite_summon_plate     plate;
	
	[SerializeField]
	dollstatus_smallChara   chara_smallAnime;
	
	[SerializeField]
	Sprite[]					plateImage;
	
	/// <summary>
	/// Starts as stay without writing to the animator.
	/// </summary>
	eAnimeState	anime_state = eAnimeState.stay;
	
	public CloseAnimeEvent onCloseAnimeEvent;
	
	public bool TapeFlag
	{
		get{ return chara_smallAnime.TapeFlag;}
		set{ chara_smallAnime.TapeFlag = value;}
	}
	
	public eAnimeState AnimeState
	{
		set
		{
			anime_state = value;
			
			switch(anime_state)
			{
				case eAnimeState.none:
					animator.SetInteger("state" , 0);
					break;
				case eAnimeState.stay:
					animator.SetInteger("state" , 1);
					break;
				case eAnimeState.show_right:
					animator.SetInteger("state" , 2);
					break;
				case eAnimeState.show_left:
					animator.SetInteger("state" , 3);
					break;
				case eAnimeState.close_right:
					animator.SetInteger("state" , 4);
					break;
				case eAnimeState.close_left:
					animator.SetInteger("state" , 5);
					break;
				case eAnimeState.end:
					// The close callback runs before the animator is reset, and only when one is
					// set.
					if(null != onCloseAnimeEvent)
						onCloseAnimeEvent();
					animator.SetInteger("state" , 0);
					break;
			}
		}
	}
	
	void ShowAnimeEnd(){AnimeState = eAnimeState.stay;}
	void CloseAnimeEnd(){AnimeState = eAnimeState.end;}
	
	public bool isEnd{ get{ return anime_state == eAnimeState.end;} }
	
	public bool isStay{ get{ return anime_state == eAnimeState.stay;} }
	
	public static SummonPlate show(GameObject prefab , pot.UsrSummonMenuItem data , Control.controlTouchEvent onPressed , Control.controlTouchEvent onReleased , Control.controlTouchEvent onMove , Control.Event onTaped , int imagePos , bool rare )
	{
		
		GameObject obj = Instantiate(prefab) as GameObject;
        SummonPlate parts = obj.GetComponent<SummonPlate>();
		
		Sprite sprite = null;
		
		string image = string.Empty;

		// imagePos 0 means the menu content image; 1 and up index CharaIntro counting from 1, so
		// imagePos 2 reads CharaIntro[1].
		if(imagePos == 0){ image =  data.Content;parts.chara_smallAnime.gameObject.SetActive(false);}
		else{
			
			pot.UsrSummonCharaInfo intro = data.CharaIntro[imagePos-1];
			image = intro.ImgName;
			
			int id = intro.PuppetId;
			
			pot.MstUnitData unitData = pot.MstData.GetUnit(id);
			
			CharaParameter paramater = new CharaParameter();
			
			paramater = new CharaParameter(unitData,1);
			
			// The small character is fed a user unit built from master unit data for the intro's
			// puppet id.
			pot.UsrUnitData userUnit = new pot.UsrUnitData(paramater,1,0);
			
			parts.chara_smallAnime.init(userUnit);
			parts.chara_smallAnime.gameObject.SetActive(true);
		}
		
		
		// This default sprite stays only if no sprite loads from the bundle.
		if(rare) parts.plate.sprite = parts.plateImage[1];
		else parts.plate.sprite = parts.plateImage[0];
		
		AssetBundle bundle = RuntimeData.GetBundle(image);
		if(bundle != null)
			sprite = RuntimeData.GetBundle(image).Load(image , typeof(Sprite)) as Sprite;
		else
			Logger.LogWarning("[GACHA] no bundle:'{0}'", image);
		
		if(sprite != null)
			parts.plate.sprite = sprite;
		else
			Logger.LogWarning("[GACHA] no plate:'{0}'", image);
		
		// Wide images are fitted to a 512 by 291 frame, so a 1024 by 582 sprite gets scale 0.5 on
		// both axes. The axes are scaled separately, so other aspect ratios stretch.
		if(parts.plate.sprite.rect.width > 512)
		{
			float plate_scale_x = (512.0f/parts.plate.sprite.rect.width);
			float plate_scale_y = (291.0f/parts.plate.sprite.rect.height);
			
			parts.plate.Plate.gameObject.transform.localScale = new Vector3(plate_scale_x , plate_scale_y , 1.0f);
		}
		
		parts.plate.gameObject.SetActive(true);
		
		if(data != null)
		{
			// Handlers are assigned rather than added, so each show replaces any handlers the
			// prefab had.
			parts.button.onTapedEvent = new Control.Event(onTaped);
			
			parts.button.controlOnMoved = new Control.controlTouchEvent(onMove);
			parts.button.controlOnPressed = new Control.controlTouchEvent(onPressed);
			parts.button.controlOnReleased = new Control.controlTouchEvent(onReleased);
			
			parts.button.Id = data.GachaID;
		}
		
		return parts;
	}
	
	public void ButtonActive(bool active)
	{
		button.gameObject.SetActive(active);
	}
}
