/*
 * Lists opponent results in a scroll pane, and two tab buttons switch between attack and defence
 * data. Init wires the tabs, keeps both data sets and builds the attack list. The Page setter
 * destroys the current rows, rebuilds them from the chosen data and re-highlights the tabs. The
 * replay and revenge handlers on each row only log the page and row index.
 */
using UnityEngine;
using System.Collections.Generic;


public class VS_OpposeResult : MonoBehaviour {
    /// <summary>
    /// These values also index buttonSprites and come from tab ids minus 1.
    /// </summary>
    public enum PageMode{
		attack,
        defence,
	};
    [SerializeField]
    GameObject VS_opponentDialogPrefab;
    [SerializeField]
    ScrollPane clip;

    [SerializeField]
	List<TextButton> buttons = new List<TextButton>();
    [SerializeField]
    List<Sprite> select = new List<Sprite>();

	List<VS_OpponentDialog> resultList = new List<VS_OpponentDialog>();
	List<SpriteRenderer> buttonSprites = new List<SpriteRenderer>();

    pot.UsrLibraryOpponentData opp_attack;
    pot.UsrLibraryOpponentData opp_defence;


    /// <summary>
    /// The default is attack, which matches the list that Init builds, so a first tap on the attack
    /// tab does nothing.
    /// </summary>
    PageMode page ;

    public PageMode Page{
        set{
            if(page == value) {
				return;
			}
            page	= value;

            switch(page){
			case PageMode.attack:
				ClearOpponentList();
                CreateOpponentList(opp_attack);
				break;
			case PageMode.defence:
                ClearOpponentList();
                CreateOpponentList(opp_defence);
                break;

			}
			// Every tab gets select[1] and the current tab gets select[0]. This relies on the
			// buttonSprites order following PageMode and on select having two sprites.
			foreach(SpriteRenderer sprite in buttonSprites) {
				sprite.sprite = select[1];
			}
			buttonSprites[(int)page].sprite = select[0];
        }
    }



    public void Init(pot.UsrLibraryOpponentData attack,pot.UsrLibraryOpponentData defence){
        

        // Null buttons are skipped, so a gap in the list shifts later sprites to lower indexes.
        foreach(TextButton button in buttons){
			if( button == null) {
				continue;
			}

			// ボタンを設定
			this.buttonSprites.Add( button.GetComponent<SpriteRenderer>() ); 

			// タップした時の関数設定
			button.onTapedEvent     = this.buttons_onTaped;
		}
        //配列に相手情報入れる
        opp_attack = attack;
        opp_defence = defence;

        CreateOpponentList(attack);
    }
    //攻撃か防御かどちらかで呼び出したい
    public void CreateOpponentList(pot.UsrLibraryOpponentData opp_data){
        // With null data the list stays empty and the scroll bounds are not updated.
        if(opp_data == null){
            return;
        }

		clip.client.localPosition	= new Vector3(0,0,-0.01f);//レイヤー
		// Rows are placed 12 units apart, starting at y = 12 / 4 = 3, so they sit at 3, -9, -21
		// and so on, all at z -1.
		float span	            = 12;//縦幅（今回は二つ見えるように）
		Vector3 pos	            = new Vector3(0, span / 4, -1);
        int loop_cnt = 0;
        foreach(pot.UsrOpponentData opp in opp_data.Data)
        {
                
                CreateOpponentDialog(opp,pos,loop_cnt);

                pos.y -= span;
                loop_cnt++;
           
        }
        // This runs after every row is added, so the scroll range covers the whole list.
        clip.updateBounds();

        
    }

    void CreateOpponentDialog(pot.UsrOpponentData opp,Vector3 pos,int id)
    {
		GameObject obj	= Instantiate(VS_opponentDialogPrefab, pos,
		                              Quaternion.identity) as GameObject;
		obj.transform.parent        = clip.client;
		// Instantiate treated pos as a world position. After parenting it is reapplied as a local
		// position inside the scroll client.
		obj.transform.localPosition = pos;
		
		GameObjectCommon.ChildLayerUnifyAll(obj, clip.client.gameObject.layer);
		//後追加
        VS_OpponentDialog dialog = obj.GetComponent<VS_OpponentDialog>();
        // id is the loop index, so button ids give each row's position in the list.
        dialog.setData(opp,id);
        dialog.RevengeEvent = this.revenge_onTaped;
        dialog.ReplayEvent = this.replay_onTaped;
        resultList.Add(dialog);
    }

    public void ClearOpponentList(){
        foreach(VS_OpponentDialog dialog in resultList)
        {
            dialog.destroy();
        }
        resultList.Clear();
    }

	void buttons_onTaped(Control sender, int id, int status) {
		// Tab ids 1 and 2 map to attack and defence.
		Page	= (PageMode)(id - 1);
        
	}

    void replay_onTaped(Control sender,int id,int status)
    {
        // Labels the log with the current page's name and the tapped row id.
        string str = string.Empty;
        switch(page)
        {
            case PageMode.attack:
            str = "攻撃";
            break;
            case PageMode.defence:
            str = "防御";
            break;
        }
        Debug.Log(string.Format("{0} : {1}番目のリプレイボタン",str,id));
    }

    void revenge_onTaped(Control sender,int id,int status)
    {
        string str = string.Empty;
        switch(page)
        {
            case PageMode.attack:
            str = "攻撃";
            break;
            case PageMode.defence:
            str = "防御";
            break;
        }
        Debug.Log(string.Format("{0} : {1}番目のリベンジボタン",str,id));
    }
}
