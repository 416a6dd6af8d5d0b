using UnityEngine;
using pot;

/// <summary>
/// The cut-in of a doll that uses its skill: its picture sweeps across the screen while its skill
/// voice plays (cv_play_event gets the voice's name); isEnd once the cut-in has played.
/// </summary>
public class SkillCutinPrefab : MonoBehaviour {
	public delegate void CvPlayEvent( string cv_name );
	public CvPlayEvent	cv_play_event;

	[SerializeField]
	private Animator		animator;
	[SerializeField]
	private SpriteRenderer	unit_sprite;
	[SerializeField]
	private TextMesh		skill_name;
	private MstUnitData		unit;
	private bool			voice_played;

	public static SkillCutinPrefab show( GameObject prefab, MstUnitData unit ) {
		GameObject obj			= Instantiate( prefab ) as GameObject;
		SkillCutinPrefab cutin	= obj.GetComponent<SkillCutinPrefab>();
		cutin.unit				= unit;
		ResUnitSprite sprite	= RuntimeData.GetUnitSprite( unit.Id );
		cutin.unit_sprite.sprite	= sprite != null ? sprite.Sprites[0] : null;
		cutin.skill_name.text	= unit.SkillData != null ? unit.SkillData.SkillName : "";
		cutin.animator.Play( "cutin" );
		return cutin;
	}

	private void Update() {
		//	登録された再生先にボイスを流す（showの後で登録される）
		if( !voice_played && cv_play_event != null ) {
			voice_played	= true;
			cv_play_event( unit.ResName + ".1_cv" );
		}
	}

	public bool isEnd {
		get { return animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime >= 1f; }
	}

	public void destroy() {
		Destroy( gameObject );
	}
}
