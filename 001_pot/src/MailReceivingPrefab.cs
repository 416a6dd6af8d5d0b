/*
 * Shows one received mail as a list row. Assigning MailData fills in the sender, subject, elapsed
 * time and read state. ReadFlag writes the read state into the mail data and swaps the frame and
 * button sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailReceivingPrefab : MonoBehaviour
{
	public enum ReadSprite
	{
		alreadyRead,
		unread,
	}
	//既読ステータスによって表示するスプライト
	[SerializeField] List<Sprite> frameSprites = new List<Sprite>();
	/// <summary>
	/// Like frameSprites, index 0 is used for read mail and 1 for unread, matching the ReadSprite
	/// order, so both lists need two entries.
	/// </summary>
	[SerializeField] List<Sprite> receivingButtonSprites = new List<Sprite>();

	[SerializeField] SpriteRenderer protect_mark;
	[SerializeField] SpriteRenderer new_mark;

	// コンポーネント.
	public SpriteRenderer frame;			// 枠.
	public SpriteRenderer receiving;		// 既読ボタン背景.
	public SpriteRenderer card;				// カードサムネ.
	public TextMesh playerName_text;		// プレイヤー名.
	public TextMesh subject_text;			// 件名.
	public TextMesh anterior_text;			// 前線時間.
	public Control receivingButton;			// 既読ボタン.
	public Control cardButton;				// カードボタン.
	public Control back;					// 背景ボタン.

	pot.UsrMailData mail_data = null;
	public pot.UsrMailData MailData
	{
		get
		{
			return mail_data;
		}
		set
		{
			// Stored before ReadFlag is set, because ReadFlag reads and writes mail_data.
			mail_data = value;
			playerName_text.text = value.SenderName;
			subject_text.text = value.Subject;
			ReadFlag = value.AlreadyRead;
			int timeDay = ui_root.instance.GetNowTime().Subtract(value.TransmitDate).Days;
			// Whole days take precedence over hours: mail sent 30 hours ago gives 1日前, and mail
			// sent 5 hours ago gives 5時間前.
			if (timeDay > 0){
				anterior_text.text = string.Format("{0}日前", timeDay);
			}
			else {
				int timeHour = ui_root.instance.GetNowTime().Subtract(value.TransmitDate).Hours;
				anterior_text.text = string.Format("{0}時間前",timeHour);
			}
		}
	}

	/// <summary>
	/// フラグ変更.
	/// </summary>
	public bool ReadFlag
	{
		get
		{
			return mail_data.AlreadyRead;
		}
		set
		{
			mail_data.AlreadyRead = value;
			if (new_mark != null) {
			    new_mark.enabled = !mail_data.AlreadyRead;
			}
			if (mail_data.AlreadyRead)
			{
				frame.sprite = frameSprites[0];
				receiving.sprite = receivingButtonSprites[0];
			}
			else
			{
				frame.sprite = frameSprites[1];
				receiving.sprite = receivingButtonSprites[1];
			}
		}
	}

	public void Init()
	{
        // ロングタップされた場合
		this.cardButton.onHoldedEvent += this.card_onHolded;	// 前隅を表示する.
	}

    public void card_onHolded(Control sender,int id,int status)
    {
	}
}
