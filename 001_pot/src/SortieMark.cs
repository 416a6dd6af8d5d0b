/*
 * Animates a sortie mark through the Animator's integer state parameter and enters open_in in
 * Start; the mark can also be rotated about Z or paused. show instantiates at the origin and
 * applies the given Z angle, and Rota does the same later. Show, ShowEnd, Close and CloseEnd move
 * through open_in, stay, close_out and end, and isEnd reports reaching end.
 */
using UnityEngine;
using System.Timers;

public class SortieMark : MonoBehaviour {
	/// <summary>状況</summary>
	private eStatus status;
	
	
	public Animator animator;
	
	#region Enum
/// <summary>ダイアログ出力でありえそうなもの</summary>
	public enum eResult {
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
			if(this.status == value) return;
			
			status = value;
			
			
			// Every state change forces speed back to 1, so a pause set through AnimatorPlay lasts
			// only until the next transition.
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
				
			// end sends 0 just as _none does; isEnd relies on the field, not on the Animator.
			case eStatus.end:
				this.animator.SetInteger("state",0);
				break;
			}
		}
	}
    
    public bool AnimatorPlay {
        set {
            // Speed 0 freezes the animator on its current frame, and true restores normal speed.
            if(value) {
                this.animator.speed = 1f;
            }
            else {
                animator.speed = 0f;
            }
        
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
	/// prefabからこのスクリプトをアタッチしたオブジェクトを生成
	/// </summary>
	/// <param name="prefab">ネタ元のプレハブ</param>
	/// <param name="rota">Z軸の回転角度</param>
	public static SortieMark show(GameObject prefab,float rota) {
		
		GameObject dlg_object = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		SortieMark dialog = dlg_object.GetComponent<SortieMark>();
        // The local rotation is replaced by a rotation about Z alone, so any rotation on the
        // prefab root is discarded.
        Quaternion quate = Quaternion.Euler(0f, 0f,rota);
        dialog.gameObject.transform.localRotation = quate;
		return dialog;
	}
	
    public float Rota {
        set {
            Quaternion quate = Quaternion.Euler(0f, 0f, value);
            this.gameObject.transform.localRotation = quate;
            
        }    
    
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
	
    /// <summary>出力結果として保持するもの（実際動いているやつ）</summary>
	private eResult _result;

	private void Start() {
		// Start plays open_in on its own, so callers need not call Show after show.
		AnimeState = eStatus.open_in;
	}
}
