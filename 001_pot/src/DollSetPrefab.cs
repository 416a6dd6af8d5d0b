/*
 * Keeps a doll set animation's status and pushes it to the Animator's state parameter from Update
 * whenever it differs from the last value sent. Show, ShowEnd, Close and CloseEnd walk through
 * open_in, stay, close_out and end. The Wide methods walk through wide_show, wide_stay and
 * wide_close and then return to stay, so only CloseEnd makes isEnd true. Setters only record the
 * status and leave the Animator untouched until the next Update.
 */
using UnityEngine;
using System.Timers;

public class DollSetPrefab: MonoBehaviour {

    #region Anime

    public enum eResult {
 		_none_
    }

    public enum eStatus {
        /// <summary>
        /// Update sends (int)status, so these explicit numbers are the Animator state values; end
        /// goes out as 7.
        /// </summary>
        _none = 0,
        open_in = 1,
        stay = 2,
        close_out = 3,
        
        wide_show = 4,
        wide_stay = 5,
        wide_close = 6,
        
        end = 7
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
              
            case eStatus.wide_show:
				this.animator.SetInteger("state",4);
				break;
                
            case eStatus.wide_stay:
				this.animator.SetInteger("state",5);
				break;
            
            case eStatus.wide_close:
				this.animator.SetInteger("state",6);
				break;
            
            case eStatus.end:
				this.animator.SetInteger("state",0);
				break;
			}
	}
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
	/// ワイドアニメ開始
	/// </summary>
	public void WideShow() {
		this.AnimeState = eStatus.wide_show;
	}
	
	/// <summary>
	/// ワイドアニメ開始完了時の通知
	/// </summary>
	public void WideShowEnd() {
		this.AnimeState = eStatus.wide_stay;
	}
	
	/// <summary>
	/// ワイドアニメ終了
	/// </summary>
	public void WideClose() {
		this.AnimeState = eStatus.wide_close;
		
	}
	
	/// <summary>
	/// ワイドアニメ終了完了時の通知
	/// </summary>
	public void WideCloseEnd() {
		// The wide sequence ends back in stay rather than end, so the object remains open for
		// another wide or normal cycle.
		this.AnimeState = eStatus.stay;
	}
	
	
	
	/// <summary>
	/// 生成
	/// prefabからこのスクリプトをアタッチしたオブジェクトを生成
	/// </summary>
	/// <param name="prefab">ネタ元のプレハブ</param>
	public static DollSetPrefab show(GameObject prefab) {
		
		GameObject dlg_object = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		DollSetPrefab dlg = dlg_object.GetComponent<DollSetPrefab>();
		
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
        // status_now starts at _none while status becomes stay, so the first Update sends 2 and
        // puts the Animator in its stay state without playing open_in.
        status_now = eStatus._none;

        AnimeState = eStatus.stay;
	}
	#region ユーザ操作系
	public void Init() {
        
    }
   
    private void Update () {
    
        if(this.status != status_now) {
        
            // Example: after WideShow, status is wide_show and the next Update sends 4. That value
            // is then recorded, so later frames send nothing until status changes.
            this.animator.SetInteger("state",(int)status);
            status_now = status;
        }
    }

    #endregion
}
