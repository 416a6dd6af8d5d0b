/*
 * Shows a unit's stats, card and name, or a friend's unit plus the player's name and id, then
 * closes on a button tap and keeps that button's id as result. show assigns UnitData or
 * FriendStatus right after instantiation, which starts loading the card and name sprites. Start
 * then hooks the buttons, fills the stat and friend labels, runs CommonDialog.ChildUnifyChk and
 * enters open_in. The Animator's state parameter follows AnimeState, and wait_back keeps the stay
 * animation while taps are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;

public class UnitSelectDialog : MonoBehaviour {
	
	private eStatus status;
	
	
	public Animator animator;
	
	
	private pot.UsrUnitData unit_data = null;
	private pot.UsrFriendStatus friend_status = null;
	[SerializeField]
	private UnitSelectDialog_StatusLabel status_label;

	#region Enum
	
	/// <summary>
	/// Button ids are cast to this enum: 1 means both select and favorite, 2 means information, 3
	/// back and 4 Delete.
	/// </summary>
	public enum eResult {
		_none_,
		
		select,
		favorite = select,
		information,
		back,
		
		Delete
	}

	public enum eStatus {
		_none,
		open_in,
		stay,
		close_out,
		end,
		wait_back,
	}

	#endregion
	
	
	#region Get/Set/Prop
	
	
	
	/// <summary>
	/// アニメーションの状態とアニメを同期させるため、こんな仕組みに。
	/// 本当はアニメのイベントでやっているのが望ましい。
	/// </summary>
	public eStatus AnimeState {
		get {
			return status;
            
		}
		
		set {
			if(status == value) {
				return;
			}
			
			status = value;
			
			
			if(animator.speed != 1f)
				animator.speed = 1f;
			
			switch(status) {
                case eStatus._none:
                    animator.SetInteger("state",0);
                    break;	                
                case eStatus.open_in:
                    animator.SetInteger("state",1);
                    break;
                case eStatus.stay:
                    animator.SetInteger("state",2);
                    break;
                case eStatus.close_out:
                    animator.SetInteger("state",3);
                    break;
                case eStatus.end:
                    animator.SetInteger("state",0);
                    break;
                // wait_back clears the previous result and reuses the stay animation, so the
                // dialog looks open while onTapedEvent ignores taps.
                case eStatus.wait_back:
                    _result = eResult._none_;
                    animator.SetInteger("state",2);
                    break;
			}
		}
	}

	public pot.UsrUnitData UnitData {
        get {
            return unit_data;    
        }
        set {
            // Null is ignored, so an existing unit cannot be cleared through this setter. A
            // non-null value reloads the card and name sprites.
            if(value == null) {
                return;
            }
            unit_data = value;
            loadName();
        }
    }
    
    private pot.UsrFriendStatus FriendStatus {
        get {
            return friend_status;    
        }
        set {
            if(value == null) {
                return;
            }
            
            friend_status = value;
            // A friend without a unit leaves UnitData as it was, so only the player id and name
            // get new data.
            if(friend_status.Unit != null) {
                UnitData = friend_status.Unit;   
            }
        }
    }

    #endregion
 

   /// <summary>
   /// Runs from Start, so it shows whichever unit was assigned before the first frame. Assigning
   /// UnitData later reloads the sprites but not these labels.
   /// </summary>
   private void SetUnitDataValue() {
        if(unit_data != null) {
            status_label.hp_text.text = unit_data.Ability.Hp.ToString()  ;
            status_label.atk_text.text = unit_data.Ability.Attack.ToString()  ;
            status_label.def_text.text = unit_data.Ability.Defence.ToString()  ;
            status_label.level_text.text = unit_data.Level.ToString()  ;
            // The sale price label is optional, and its value is computed from the unit's master
            // data and level.
            if(status_label.sale_text != null) {
                status_label.sale_text.text = ui_dollmenu_sale.CharaPrice(unit_data.MstUnitData,unit_data.Level).ToString();
            }
            status_label.FavoriteSprite = unit_data.Favorite;
        }  
    }
    
    private void SetFriendDataValue() {
        if(friend_status != null) {
            status_label.player_id.text = string.Format("{0}",friend_status.PlayerID);
            status_label.player_name.text = friend_status.PlayerName;   
        }
    }

    private void loadName() {
        
        // A cached card sprite is used at once. Otherwise a load is requested, and the callback
        // sets the sprite only if data arrives.
        if(RuntimeData.GetCardSprite(unit_data.MstID) != null) {
            status_label.unit_card.sprite = RuntimeData.GetCardSprite(unit_data.MstID).Sprite;
        }
        else {
            
            RuntimeData.requestLoadCard(unit_data.MstUnitData,delegate (int status,long id,object data) {
                if(data != null) {
                    status_label.unit_card.sprite = ((ResCardSprite)data).Sprite;
                }
            });
            
        }
        
        // Name sprites live in a bundle named after the unit's resource name plus _name, and the
        // asset inside the bundle has that same name.
        string resUnitName = unit_data.MstUnitData.ResName + "_name";
        
        if(RuntimeData.GetBundle(resUnitName) != null) {
            status_label.name_sprite.sprite = RuntimeData.GetBundle(resUnitName).Load(resUnitName,typeof(Sprite)) as Sprite;
        }
        else {
            RuntimeData.requestLoadBundle(resUnitName,delegate(int status,long id,object data) {
                if(data != null) {
                     status_label.name_sprite.sprite = ((AssetBundle)data).Load(resUnitName,typeof(Sprite)) as Sprite;
                }
            });
        }
        
        // Runs as a coroutine on this dialog after any load requests above have been made, so
        // destroying the dialog also stops it.
        StartCoroutine(RuntimeData.loadResource());
    }

	#region Show/Close/Destroy
	
	
	/// <summary>
	/// アニメの開始。
	/// </summary>
	public void Show() {
		AnimeState = eStatus.open_in;
	}
	
	/// <summary>
	/// アニメ開始完了時の通知。
	/// </summary>
	public void ShowEnd() {
		AnimeState = eStatus.stay;
	}
	
	/// <summary>
	/// アニメの終了。
	/// </summary>
	public void Close() {
		AnimeState = eStatus.close_out;
	}
	
	/// <summary>
	/// アニメ終了完了時の通知。
	/// </summary>
	public void CloseEnd() {
		AnimeState = eStatus.end;
	}
	
	

	/// <summary>
	/// 生成
	/// prefabからこのスクリプトをアタッチしたオブジェクトを生成(表情違いなど）
	/// 親は明示されていない場合、present_node?
	/// パラメータには生成後の描画優先度なども含む。
	/// </summary>
	public static UnitSelectDialog show(GameObject prefab,pot.UsrUnitData unit) {
		
		GameObject dlg_object = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		UnitSelectDialog dialog = dlg_object.GetComponent<UnitSelectDialog>();
        dialog.UnitData = unit;
		return dialog;
	}

    /// <summary>
    /// フレンド表示ダイアログ用
    /// </summary>
    /// <param name="prefab"></param>
    /// <param name="f"></param>
    /// <returns></returns>
    public static UnitSelectDialog show(GameObject prefab,pot.UsrFriendStatus f) {
        GameObject dlg_object = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        UnitSelectDialog dialog = dlg_object.GetComponent<UnitSelectDialog>();
        dialog.FriendStatus = f;
        return dialog;
    }

	/// <summary>
	/// チュートリアル用ダイアログに必要な追加処理
	/// 本人ではない場合はやっちゃダメ。
	/// </summary>
	public void TutorialMode() {
		// Every button except the one with Id 1 (select) loses its BoxCollider2D, which leaves
		// only that button tappable. Each of the other buttons must carry a BoxCollider2D.
		foreach(TextButton b in buttons) {
            if(b.Id == 1) {
                continue;
            }
			b.GetComponent<BoxCollider2D>().enabled = false;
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
	
	
	/// <summary>出力結果として保持するもの</summary>
	private eResult _result;
	
	/// <summary>ボタンリスト</summary>
	[SerializeField]
	private List<TextButton> buttons = new List<TextButton>();
	
	
	
    /// <summary>
    /// 仮どこでも呼び出し
    /// </summary>
    private void TestCheck() {
        
        // The setter ignores null, so this line leaves the current unit unchanged.
        UnitData = null;
        
        // Reads the first unit in pot.UsrData.Unit.Data, so that list must not be empty. Negative
        // stats below are shown as 0, and the sale label shows a fixed 0000.
        pot.UsrUnitData t = pot.UsrData.Unit.Data[0];
        
        if(status_label.hp_text != null) {
            status_label.hp_text.text = t.Ability.Hp.ToString();
            if(t.Ability.Hp < 0) {
                status_label.hp_text.text = "0";
            }
            Debug.Log(t.Ability.Hp);
        }
        
        if(status_label.atk_text != null) {
            status_label.atk_text.text = t.Ability.Attack.ToString();
            if(t.Ability.Attack < 0) {
                status_label.atk_text.text = "0";
            }
            Debug.Log(t.Ability.Attack);
        }
        
        if(status_label.def_text != null) {
            status_label.def_text.text = t.Ability.Defence.ToString();
            if(t.Ability.Defence < 0) {
                status_label.def_text.text = "0";
            }
            Debug.Log(t.Ability.Defence);
        }
        
         if(status_label.level_text != null) {
            status_label.level_text.text = t.Level.ToString();
            Debug.Log(t.Level);
         }
         
         if(status_label.sale_text != null) {
            status_label.sale_text.text = "0000";
         }
         
         
        status_label.FavoriteSprite = t.Favorite; 
    }

    /// <summary>
	/// ボタンイベント
	/// </summary>
	/// <param name="sender">押されたボタンを格納したsender</param>
	/// <param name="id">押されたボタンを格納したID</param>
	/// <param name="status"></param>
	private void onTapedEvent(Control sender, int id, int status) {
		// Taps during wait_back are dropped without touching result or the animation.
		if(this.AnimeState == eStatus.wait_back) return;
		this._result = (eResult)id;
		this.AnimeState = eStatus.close_out;
	}
	
	/// <summary>イベント</summary>
	private void Start() {
		
		foreach(TextButton b in buttons) {
			b.onTapedEvent += new Control.Event(onTapedEvent);
		}
		SetUnitDataValue();
		SetFriendDataValue();
		// Runs after the labels are filled and before the opening animation starts.
		CommonDialog.ChildUnifyChk(this.gameObject);
		AnimeState = eStatus.open_in;
	}

}
