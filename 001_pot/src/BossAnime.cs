/*
 * Drives a boss animation through the Animator's integer parameter named state, and records which
 * button closed it. show instantiates the prefab at the origin. Start hooks every listed
 * TextButton and enters open_in. Show, ShowEnd, Close and CloseEnd step through open_in, stay,
 * close_out and end, and isEnd and result are read afterwards. The show overloads that take a
 * string or a sprite return the prefab's CommonDialog instead of this component.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

public class BossAnime : MonoBehaviour {
	/// <summary>状況</summary>
	private eStatus status;
	
	
	public Animator animator;
	
	
	[SerializeField]
	private TextMesh	value_text;
	[SerializeField]
	private SpriteRenderer		value_sprite;
    
	[SerializeField]
	private SpriteRenderer		unit_card;

	#region Enum
	
/// <summary>ダイアログ出力でありえそうなもの</summary>
	public enum eResult {
		/// <summary>
		/// Button ids are cast straight to this enum, so a button with Id 1 yields ok, Id 2 yields
		/// cansel, and so on in declaration order.
		/// </summary>
		_none_,
		
		ok,
		cansel,
		yes,
		no,
		ignore,
		retry
	}

/// <summary>ダイアログの状態（アニメ）</summary>
	public enum eStatus {
		_none,
		open_in,
		stay,
		close_out,
		end
	}
	#endregion
	
	
	#region Get/Set/Prop
	
	
	
	/// <summary>
	/// アニメーションの状態とアニメを同期させるため、こんな仕組みに。
	/// 本当はアニメのイベントでやっているのが望ましい。
	/// </summary>
	public eStatus AnimeState {
		get {
			return this.status;
            
		}
		
		set {
			// status starts at _none, so setting _none on a fresh instance changes nothing and
			// sends no parameter.
			if(this.status == value) return;
			
			status = value;
			
			
			// Any state change restores normal playback speed, so a paused animator resumes on the
			// next transition.
			if(this.animator.speed != 1f)
				this.animator.speed = 1f;
			
			switch(status) {
			case eStatus._none:
				this.animator.SetInteger("state",0);
				break;	
				
		    case eStatus.open_in:
				this.animator.SetInteger("state",1);
				break;
				
			case eStatus.stay:
				this.animator.SetInteger("state",2);
				break;
				
			case eStatus.close_out:
				this.animator.SetInteger("state",3);
				break;
				
			// end sends 0 just as _none does, so the Animator cannot tell the two apart; isEnd
			// reads the field instead.
			case eStatus.end:
				this.animator.SetInteger("state",0);
				break;
			}
		}
	}
	public TextMesh ValueText {
		get {
			return value_text;
		}
		set {
			value_text = value;
		}
	}
	
	public SpriteRenderer VauleSprite{
		get {
			return value_sprite;
		}
		set {
			value_sprite = value;
		}
	}
    public SpriteRenderer UnitCard {
        get {
            return unit_card;
        }
        set {
            unit_card = value;
        }
    
    }

	#endregion
 
	#region Show/Close/Destroy
	
	
	/// <summary>
	/// アニメの開始。
	/// </summary>
	public void Show() {
		this.AnimeState = eStatus.open_in;
	}
	
	/// <summary>
	/// アニメ開始完了時の通知。
	/// </summary>
	public void ShowEnd() {
		this.AnimeState = eStatus.stay;
	}
	
	/// <summary>
	/// アニメの終了。
	/// </summary>
	public void Close() {
		this.AnimeState = eStatus.close_out;
	}
	
	/// <summary>
	/// アニメ終了完了時の通知。
	/// </summary>
	public void CloseEnd() {
		this.AnimeState = eStatus.end;
	}
	
	

	/// <summary>
	/// 生成
	/// prefabからこのスクリプトをアタッチしたオブジェクトを生成(表情違いなど）
	/// 親は明示されていない場合、present_node?
	/// パラメータには生成後の描画優先度なども含む。
	/// </summary>
	/// <param name="prefab">ネタ元のプレハブ</param>
	public static BossAnime show(GameObject prefab) {
		
		GameObject dlg_object = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		BossAnime dialog = dlg_object.GetComponent<BossAnime>();
		return dialog;
	}
	
	/// <summary>
	/// ポップアップダイアログの表示
	/// </summary>
	/// <param name="prefab"></param>
	/// <param name="str"></param>
	/// <returns></returns>
	public static CommonDialog show(GameObject prefab,string str) {
		GameObject dlg_object = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		CommonDialog dlg = dlg_object.GetComponent<CommonDialog>();
		// Only the text inside ValueText is tested, so the prefab's CommonDialog must have
		// ValueText assigned.
		if(dlg.ValueText.text != null) {
			dlg.ValueText.text = str;
		}
		return dlg;
	}
    /// <param name="prefab"></param>
    /// <param name="sprite"></param>
    /// <returns></returns>
	public static CommonDialog show(GameObject prefab,Sprite sprite) {
		GameObject dlg_object = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		CommonDialog dlg = dlg_object.GetComponent<CommonDialog>();
		// The new sprite is set whenever the prefab has a sprite slot.
		if(dlg.VauleSprite != null) {
			dlg.VauleSprite.sprite = sprite;
		}
		return dlg;
	}
	/// <summary>
	/// 消去。
	/// </summary>
	public void destroy() {
		Destroy(this.gameObject);
	}

	/// <summary>ダイアログが終焉を迎えたら</summary>
	public bool isEnd {
		get {
			return this.status == eStatus.end;
		}
	}
	
	/// <summary>ダイアログ処理の結果</summary>
	public eResult result {
		get {
			return _result;
		}
	}
	
	
	#endregion
	
	
	#region ユーザ操作系
	
	
	/// <summary>出力結果として保持するもの（実際動いているやつ）</summary>
	private eResult _result;
	
	
	
	/// <summary>ボタンリスト</summary>
	[SerializeField]
	private List<TextButton> buttons = new List<TextButton>();
	
	
	
    /// <summary>
	/// ボタンイベント
	/// </summary>
	/// <param name="sender">押されたボタンを格納したsender</param>
	/// <param name="id">押されたボタンを格納したID</param>
	/// <param name="status"></param>
	private void onTapedEvent(Control sender, int id, int status) {
		// The button's id becomes the result before closing starts, so result is already final
		// once isEnd turns true.
		this._result = (eResult)id;
		this.AnimeState = eStatus.close_out;
	}

	/// <summary>イベント</summary>
	private void Start() {
		
		// Handlers are added only here, so buttons added to the list after Start never report
		// taps.
		foreach(TextButton b in buttons) {
			b.onTapedEvent += new Control.Event(onTapedEvent);
		}
		AnimeState = eStatus.open_in;
	}
	#endregion
}
