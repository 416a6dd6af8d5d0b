/*
 * Fills one opponent row with the result sprite, rank, name, battle time, card image and a
 * countdown that ends 24 hours after the battle. The two button ids are set to the row index the
 * list passes in, so tap handlers can tell rows apart. The event setters replace the buttons'
 * handlers instead of adding to them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VS_OpponentDialog : MonoBehaviour
{
    [SerializeField]
    TextButton revengeButton;
    [SerializeField]
    TextButton replayButton;
    [SerializeField]
    SpriteRenderer win_or_lose;
    
    [SerializeField]
    TextMesh rankText;
    [SerializeField]
    TextMesh nameText;

    [SerializeField]
    TextMesh dateText;
    [SerializeField]
    TextMesh timeText;
    [SerializeField]
    SpriteRenderer cardSprite;
    [SerializeField]
    List<Sprite> win_sprite = new List<Sprite>();

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {

    }

    public Control.Event RevengeEvent {
        set{
            revengeButton.onTapedEvent = value;
        }
    }

    public Control.Event ReplayEvent{
        set{
            replayButton.onTapedEvent = value;
        }
    }

    public void setData(pot.UsrOpponentData opp,int id){
        // Ids are set before the null check, so the buttons still report their row even when there
        // is no data.
        revengeButton.Id = id;
        replayButton.Id = id;
        if (opp == null) {
            return;
        }

        if( win_or_lose != null){
            if(opp.Win){
                // Index 0 is the win sprite and index 1 is the loss sprite, so win_sprite needs
                // two entries.
                win_or_lose.sprite = win_sprite[0];
            }else{
                win_or_lose.sprite = win_sprite[1];
            }

        }

        if(rankText != null){
            rankText.text = opp.FriendStatus.Rank.ToString();
        }

        if(nameText != null){
            nameText.text = opp.FriendStatus.PlayerName;
        }

        if(dateText != null){
            dateText.text = opp.VsDate.ToString();
        }

        if(timeText != null){
            // Remaining time is 24 hours minus the time elapsed since VsDate, and only its largest
            // nonzero unit is shown. For example, 20 h 30 m elapsed leaves 3 h 30 m, which
            // displays the hour form with 3. When no hour, minute or second component is at least
            // 1, including when the time has passed, the text is cleared and the revenge button is
            // activated.
            var NowTime = ui_root.instance.GetNowTime() - opp.VsDate;
            TimeSpan lastTime = new TimeSpan (24,0,0);
            var restTime = lastTime - NowTime;

            string Count;

            if(restTime.Hours >= 1){
                Count = string.Format("{0}時間",restTime.Hours);
            }else if(restTime.Minutes >= 1)
            {
                Count = string.Format("{0}分",restTime.Minutes);
            }else if(restTime.Seconds >= 1)
            {
                Count = string.Format("{0}秒",restTime.Seconds);
            }else
            {
                Count = string.Empty;
                if(revengeButton != null)
                {
                    revengeButton.gameObject.SetActive(true);
                }
            }

            timeText.text = Count;
        }


        if(cardSprite != null){
             cardSprite.sprite = RuntimeData.GetCardSprite(opp.FriendStatus.Unit.MstID).Sprite;
        }
    }

    public void destroy()
    {
        Destroy(gameObject);
    }

}
