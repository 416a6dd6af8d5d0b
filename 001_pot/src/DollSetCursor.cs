/*
 * Holds a cursor's animation state and forwards it to the Animator from Update. AnimeState only
 * stores the new status. Update sends (int)status as the state parameter whenever it differs from
 * the last value sent, kept in status_now. WideShowEnd moves to wide_stay and WideCloseEnd moves
 * to end, after which isEnd is true.
 */
using UnityEngine;
using System.Timers;

public class DollSetCursor: MonoBehaviour {

    #region Anime

    public enum eResult {
 		_none_
    }

    /// <summary>
    /// Update sends these numbers directly, so stay is 0, wide_stay is 1 and end is 2.
    /// </summary>
    public enum eStatus {
        stay = 0,
        wide_stay = 1,
        end
    }

    private eStatus status;

    private eStatus status_now;

    public Animator animator;

    private eResult _result = eResult._none_;

    #endregion
    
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
		}
	}
    
      private void setAnimeState(eStatus value) {
			if(this.status == value) return;
			
			status = value;
			
			
			if(this.animator.speed != 1f)
				this.animator.speed = 1f;
			
			switch(status) {
			case eStatus.stay:
				this.animator.SetInteger("state",0);
				break;	
				
			case eStatus.wide_stay:
				this.animator.SetInteger("state",1);
				break;
            
            case eStatus.end:
				this.animator.SetInteger("state",0);
				break;
			}
	}
    
    public void WideShow() {
	}
	
	public void WideShowEnd() {
		this.AnimeState = eStatus.wide_stay;
       
	}
	
	public void WideClose() {
		
	}
	
	public void WideCloseEnd() {
		this.AnimeState = eStatus.end;
	}
    #region Show/Close/Destroy
	
	
	/// <summary>
	/// 生成
	/// prefabからこのスクリプトをアタッチしたオブジェクトを生成
	/// </summary>
	/// <param name="prefab">ネタ元のプレハブ</param>
	public static DollSetCursor show(GameObject prefab) {
		
		GameObject dlg_object = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		DollSetCursor dlg = dlg_object.GetComponent<DollSetCursor>();
		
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
    
    /// <summary>開始済みフラグ</summary>
	private bool startFlag = false;
    public bool StartFlag {
        get {
		  return startFlag;
		}
        set {
          
            startFlag = value;
        }
    }

	private void Start() {
        // status_now and status both start at stay, so nothing is sent until the status first
        // changes away from stay.
        status_now = eStatus.stay;

        AnimeState = eStatus.stay;
	}
	#region ユーザ操作系
	public void Init() {
        
    }
   
    private void Update () {
    
        if(this.status != status_now) {
        
            // Because a value is sent only on change, a state set several times between frames
            // reaches the Animator once, as its last value.
            this.animator.SetInteger("state",(int)status);
            status_now = status;
        }
    }

    #endregion
}
