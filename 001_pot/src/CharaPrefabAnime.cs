/*
 * Drives a character's falling animation through the Animator integer parameter "state" and
 * reports progress through four delegates. Setting AnimeState stores the state, writes its number
 * to "state" and records left or right facing. The private event methods hand that facing to the
 * matching delegate. A fall goes from AnimeStart_Falling (down) to AnimeFallingStay (held pose),
 * then AnimeStart_FallingReturn (stand up), then AnimeFallingEnd (back to none).
 */
using UnityEngine;

/// <summary>
/// キャラプレハブのアニメーション制御クラス
/// </summary>
public class CharaPrefabAnime : MonoBehaviour
{
	[SerializeField]
	private Animator fallingAnimator = null;
	
	/// <summary>
	/// アニメーション ステート
	/// </summary>
	public enum eAnimeState{
		none = 0,	// 待機
		left = 1,	// 左を向く
		right = 2,	// 右を向く
		left_down = 3,	// 左倒す
		right_down = 4,	// 右倒す
		left_stay = 5,	// 左倒したまま
		right_stay = 6,	// 右倒したまま
		left_up = 7,	// 左起こす
		right_up = 8,	// 右起こす
	}
	
	/// <summary>
	/// アニメ イベント委譲
	/// </summary>
	/// <param name='dir'>
	/// 向き
	/// </param>
	public delegate void onAnimeEvent(BaseCharaPrefab.Direction dir);
	public onAnimeEvent onFallingStart;
	public onAnimeEvent onFallingStay;
	public onAnimeEvent onFallingStandUp;
	public onAnimeEvent onFallingEnd;
	
	/// <summary>
	/// アニメーション ステート格納
	/// </summary>
	private eAnimeState _anime_state;
	public eAnimeState AnimeState{
		set{
			_anime_state = value;
			switch(_anime_state){
				// Only none also calls Play, which jumps straight to the idle clip. None leaves
				// anime_chara_dir unchanged, so the last facing survives a reset.
				case eAnimeState.none:		fallingAnimator.Play("charaPrefab_none"); fallingAnimator.SetInteger("state",0);	break;
				case eAnimeState.left:		anime_chara_dir = BaseCharaPrefab.Direction.left; fallingAnimator.SetInteger("state",1);	break;
				case eAnimeState.right:		anime_chara_dir = BaseCharaPrefab.Direction.right; fallingAnimator.SetInteger("state",2);	break;
				case eAnimeState.left_down:	anime_chara_dir = BaseCharaPrefab.Direction.left; fallingAnimator.SetInteger("state",3);	break;
				case eAnimeState.right_down:anime_chara_dir = BaseCharaPrefab.Direction.right; fallingAnimator.SetInteger("state",4);	break;
				case eAnimeState.left_stay:	anime_chara_dir = BaseCharaPrefab.Direction.left; fallingAnimator.SetInteger("state",5);	break;
				case eAnimeState.right_stay:anime_chara_dir = BaseCharaPrefab.Direction.right; fallingAnimator.SetInteger("state",6);	break;
				case eAnimeState.left_up:	anime_chara_dir = BaseCharaPrefab.Direction.left; fallingAnimator.SetInteger("state",7);	break;
				case eAnimeState.right_up:	anime_chara_dir = BaseCharaPrefab.Direction.right; fallingAnimator.SetInteger("state",8);	break;
			}
		} 
	}
	/// <summary>
	/// Starts at left, so calling AnimeStart_FallingReturn before any fall picks left_up.
	/// </summary>
	private BaseCharaPrefab.Direction anime_chara_dir = BaseCharaPrefab.Direction.left;

	/// <summary>
	/// キャラ倒れ開始
	/// </summary>
	/// <param name='state'>
	/// Left or Right
	/// </param>
	public void AnimeStart_Falling(eAnimeState state){
		// Speed is restored to 1 first, so a character frozen by AnimeStop resumes when a new fall
		// starts.
		AnimeRePlay();
		AnimeState = state;
	}
	/// <summary>
	/// キャラ起き上がり
	/// </summary>
	public void AnimeStart_FallingReturn(){
		// Any facing other than left maps to right_up; for example, after right_down (4) this sets
		// state 8.
		switch(anime_chara_dir){
			case BaseCharaPrefab.Direction.left:	AnimeState = eAnimeState.left_up;	break;
			default:								AnimeState = eAnimeState.right_up;	break;
		}
	}
	
	/// <summary>
	/// アニメーション初期化(外から)
	/// </summary>
	public void AnimeReset(){
		AnimeState = eAnimeState.none;
	}
	
	/// <summary>
	/// アニメーションストップ
	/// </summary>
	public void AnimeStop(){
		if(fallingAnimator != null){
			fallingAnimator.speed = 0;
		}
	}
	/// <summary>
	/// アニメーション再開
	/// </summary>
	public void AnimeRePlay(){
		if(fallingAnimator != null){
			fallingAnimator.speed = 1;
		}
	}
	
	// Anime イベント
	private void AnimeFallingStart(){
		if(onFallingStart != null){
			onFallingStart(anime_chara_dir);
		}
	}
	private void AnimeFallingStay(){
		if(onFallingStay != null){
			onFallingStay(anime_chara_dir);
		}
		// Moves from the down state to its held pose after the handler has run; for example,
		// left_down (3) becomes left_stay (5).
		switch(anime_chara_dir){
			case BaseCharaPrefab.Direction.left:	AnimeState = eAnimeState.left_stay;	break;
			default:								AnimeState = eAnimeState.right_stay;	break;
		}
	}
	private void AnimeFallingStandUp(){
		if(onFallingStandUp != null){
			onFallingStandUp(anime_chara_dir);
		}
	}
	private void AnimeFallingEnd(){
		// Because none does not change anime_chara_dir, onFallingEnd still receives the facing of
		// the fall that just ended.
		AnimeState = eAnimeState.none;	// 不自然な止め方をすると怒られるので、そのかわり。
		if(onFallingEnd != null){
			onFallingEnd(anime_chara_dir);
		}
	}
}
