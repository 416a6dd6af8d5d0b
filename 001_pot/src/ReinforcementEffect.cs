/*
 * Plays the enhancement effect in which material cards appear, souls appear, and the effect
 * closes. show instantiates the prefab, puts a card prefab for each material under the matching
 * card sprite, and tints the per-slot particles and, when enough attributes match the base, the
 * big particles. Start sets card_show, and the animation's events then call the step methods, each
 * of which sets AnimeState. The AnimeState setter writes an integer "state" parameter to the
 * Animator. Update refreshes card transparency every frame, and isEnd turns true once CloseEnd has
 * run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReinforcementEffect : MonoBehaviour {

	public enum eResult {
		_none_  = 0,
	};

	public enum eStatus{
		_none = 0,
		card_show,		// カードが出る
		wait,			// カードが出終わったら
		soul_show,		// 魂が現れる
		stay,			// 魂が現れ終わった
		close_out,		// 閉じる
		end,			// 終わりました
	}
	
	private eStatus status = eStatus._none;
	private eResult _result = eResult._none_;
    
    // アニメーション
    public Animator animator= null;
    
    // パーティクル
    [SerializeField]
    private ParticleSystem  big_particle_c= null;
    [SerializeField]
    private ParticleSystem  big_particle_w= null;
    
	public List<SpriteRenderer>		cards= new List<SpriteRenderer>();
    
    // パーツ
    [SerializeField]
    private GameObject cardPrefabObject= null;
    [SerializeField]
    private List<GameObject>    souls= new List<GameObject>();
	[SerializeField]
	private List<ParticleSystem>		particle_c= new List<ParticleSystem>();
	[SerializeField]
	private List<ParticleSystem>		particle_w= new List<ParticleSystem>();

    private List<CardPrefab> cardPrefabList= new List<CardPrefab>();
	//-------------

	public ReinforcementEffect.eStatus AnimeState {
		get {
			return status;
		}

		// Does nothing without an animator or when the state is unchanged, so a repeated event
		// writes nothing; any speed other than 1 is reset on every real change.
		set {
            
            if ( animator == null ) {
                return;
            }
            
			if ( status == value ) {
				return;
			}
			status = value;

            // スピードリセット
            if ( animator.speed != 1f ) {
                animator.speed = 1f;
            }
            
            
            switch ( status ) {
            
            // end sends the same 0 as _none; only the status field, read by isEnd, tells them
            // apart.
            case eStatus._none: // _none
                animator.SetInteger( "state", 0 );
                break;
                
            case eStatus.card_show: // card_show
                animator.SetInteger( "state", 1 );
                break;
                
            case eStatus.wait: // wait
                animator.SetInteger( "state", 2 );
                break;
                
            case eStatus.soul_show: // soul_show
                animator.SetInteger( "state", 3 );
                break;
                
            case eStatus.stay: // stay
                animator.SetInteger( "state", 4 );
                break;
                
            case eStatus.close_out: // close_out
                animator.SetInteger( "state", 5 );
                break;
                
            case eStatus.end:   // end
                animator.SetInteger( "state", 0 );
                break;
            }
		}
	}
    
    //--------------
    // アニメーションイベント
    
    // カードが表示された
    public void CardShow(){
        AnimeState = eStatus.card_show;
    }
    // カードが表示し終わった
    public void CardShowEnd(){
        AnimeState = eStatus.wait;
    }
    // 魂が表示された
    public void SoulShow(){
        AnimeState = eStatus.soul_show;
    }
    // 魂が表示し終わった
    public void SoulShowEnd(){
        AnimeState = eStatus.stay;
    }
    // 魂が表示した際に待機し終わった
	public void SoulWaitEnd() {
		AnimeState = eStatus.soul_show;
	}
    // 終了するために閉じた
	public void Close() {
        AnimeState = eStatus.close_out;
	}
	// 閉じ終わった
	public void CloseEnd() {
		AnimeState = eStatus.end;
	}
    

    //--------------

    public static ReinforcementEffect show( GameObject prefab ) {
        
        // プレハブからゲームオブジェクトを作る
		GameObject obj = Instantiate( prefab, Vector3.zero, Quaternion.identity ) as GameObject;
        // ゲームオブジェクトからコンポーネントを取り出す
		ReinforcementEffect reinforce = obj.GetComponent<ReinforcementEffect>();
        return reinforce;
    }

	/// <summary>
	/// mateUnit is walked by slot: count also advances on null entries, so material n lands on
	/// cards[n], and cards needs at least as many entries as mateUnit. Particles use the same slot
	/// index through idx.
	/// </summary>
	public static ReinforcementEffect show( GameObject prefab, pot.UsrUnitData baseUnit, List<pot.UsrUnitData> mateUnit ) {
		
		// プレハブからゲームオブジェクトを作る
		GameObject obj = Instantiate( prefab, Vector3.zero, Quaternion.identity ) as GameObject;
		// ゲームオブジェクトからコンポーネントを取り出す
		ReinforcementEffect reinforce = obj.GetComponent<ReinforcementEffect>();

		int count= 0;
		foreach( pot.UsrUnitData data in mateUnit ) {

			if ( data == null ) {
				++count;
				continue;
			}
			
			CardPrefab card= CardPrefab.show( reinforce.cardPrefabObject, data );
			card.SetParentSprite( reinforce.cards[ count ] );
			card.transform.parent= reinforce.cards[ count ].transform;
			card.transform.localPosition= Vector3.zero;
			GameObjectCommon.ChildLayerUnifyAll( card.gameObject, reinforce.gameObject.layer );
			reinforce.cardPrefabList.Add( card );
			
			++count;
		}
		
		
		// 相性チェック
		int idx= -1;
		// Counts materials sharing the base unit's attribute; with base Fire and materials Fire,
		// Fire, Water the count is 2, so the big particles also take the Fire colors, otherwise
		// they keep their prefab colors.
		int same_zokusei= 0;
		pot.CharaAttributeKind base_unit_zokusei= baseUnit.MstUnitData.Zokusei;
		foreach( pot.UsrUnitData data in mateUnit ) {

			++idx;
			
			if ( data == null ) {
				continue;
			}
			if ( data.MstUnitData.Zokusei == base_unit_zokusei ) {
				++same_zokusei;
				reinforce.particle_c[ idx ].startColor= Particle_C_Color( data.MstUnitData.Zokusei );
				reinforce.particle_w[ idx ].startColor= Particle_W_Color( data.MstUnitData.Zokusei );
			}
			reinforce.particle_c[ idx ].startColor= Particle_C_Color( data.MstUnitData.Zokusei );
			reinforce.particle_w[ idx ].startColor= Particle_W_Color( data.MstUnitData.Zokusei );
		}
		
		if ( same_zokusei >= 2 ) {
			reinforce.big_particle_c.startColor= Particle_C_Color( base_unit_zokusei );
			reinforce.big_particle_w.startColor= Particle_W_Color( base_unit_zokusei );
		}

		// Souls from index cardPrefabList.Count onward are hidden; with three created cards, souls
		// 0 to 2 stay active.
		for ( int i= reinforce.cardPrefabList.Count; i < reinforce.souls.Count; ++i ) {
			reinforce.souls[ i ].SetActive( false );
		}

        return reinforce;
	}


	// パーティクルの色をセットする
	public static Color Particle_C_Color( pot.CharaAttributeKind kind ) {
		
		// Channels are written on a 0 to 255 scale and divided by 255 into Unity's 0 to 1 range;
		// every listed attribute gets a strong tint at alpha 210/255, about 0.82, and other kinds
		// get the final fallback color.
		float deno= 255;
		switch ( kind ) {
		case pot.CharaAttributeKind.Fire:
			return new Color( 210/deno, 40/deno, 40/deno, 210/deno );
		case pot.CharaAttributeKind.Water:
			return new Color( 40/deno, 210/deno, 200/deno, 210/deno );
		case pot.CharaAttributeKind.Wood:
			return new Color( 40/deno, 210/deno, 40/deno, 210/deno );
		case pot.CharaAttributeKind.Light:
			return new Color( 235/deno, 235/deno, 80/deno, 210/deno );
		case pot.CharaAttributeKind.Darkness:
			return new Color( 235/deno, 80/deno, 235/deno, 210/deno );
		}
		return new Color( 160/deno, 160/deno, 100/deno, 210/deno );
	}

	public static Color Particle_W_Color( pot.CharaAttributeKind kind ) {
		
		// Near-white, fully opaque counterparts with one or two channels lowered to 245; kinds not
		// listed get the same value as Fire.
		float deno= 255;
		switch ( kind ) {
		case pot.CharaAttributeKind.Fire:
			return new Color( 255/deno, 245/deno, 245/deno, 255/deno );
		case pot.CharaAttributeKind.Water:
			return new Color( 245/deno, 255/deno, 255/deno, 255/deno );
		case pot.CharaAttributeKind.Wood:
			return new Color( 245/deno, 255/deno, 245/deno, 255/deno );
		case pot.CharaAttributeKind.Light:
			return new Color( 255/deno, 255/deno, 245/deno, 255/deno );
		case pot.CharaAttributeKind.Darkness:
			return new Color( 255/deno, 245/deno, 255/deno, 255/deno );
		}
		return new Color( 255/deno, 245/deno, 245/deno, 255/deno );
	}




    public void destroy()
    {
        Destroy( this.gameObject );
    }

    public bool isEnd{
		get{
            return ( status == eStatus.end );
        }
    }
	public eResult result{
		get{
			return _result;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Only the first state is set here; later states come from the event methods above.
		AnimeState = eStatus.card_show;
	}
	
	// Update is called once per frame
	void Update () {
		// カード透過を更新する
		foreach( CardPrefab c in cardPrefabList ) {

			if ( c == null ) {
				continue;
			}

			c.EnhanceTransparencyUpdate();
		}
	}
	
    public void Init()
    {
    }
    
    
}
