/*
 * Creates one row per mail from a prefab, newest first and stacked downward, and keeps the rows in
 * mailList. A row's index there is the Id given to its buttons, which callers pass back to
 * getMailData, ReceivingTaped and DeleteMailData. The delete helpers change pot.UsrData.Mail.Data
 * and leave the rows alone, so the list has to be rebuilt to show the change.
 */
using UnityEngine;
using System.Collections.Generic;

public class mail_receiving_list : MonoBehaviour
{
	[SerializeField] GameObject MailPrefab;

	//複数のプレハブ情報
	List<MailReceivingPrefab> mailList = new List<MailReceivingPrefab>();

    public int mailNum
    {
        get
        {
            return mailList.Count;
        }
    }

	/// <summary>
	/// Mailボタンを破棄.
	/// </summary>
	public void MailListDestroy()
	{
		if(mailList == null)
		{
			return;
		}
		
		// Rows already destroyed by Unity compare equal to null and are skipped.
		foreach(MailReceivingPrefab mail in mailList)
		{
			if(mail == null)
			{
				continue;
			}
			Destroy(mail.gameObject);
		}
		mailList.Clear();
	}

	/// <summary>
	/// Mailボタンを生成.
	/// </summary>
	/// <param name="mail_list"></param>
	public void MailListCreate(pot.UsrLibraryMailData mail_list)
	{
		int num = 0;
		List<pot.UsrMailData> temp = mail_list.Data;
		//時間並び替え
		temp.Sort( (a, b) =>{
			return b.TransmitDate.CompareTo(a.TransmitDate);
		});
		foreach (pot.UsrMailData mail in temp)
		{
			MailCreate(num, mail);
			num++;
		}
	}


	/// <summary>
	/// プレハブを生成.
	/// </summary>
	/// <param name="num"></param>
	public void MailCreate(int num, pot.UsrMailData mail)
	{
		// メールがほとんどない時とか固定で生成
		// ScrollPane頼み.
		// 画面スクロールに必要.
		Vector3 pos = new Vector3();
		// Rows are 11 units apart: index 0 sits at y 0 and index 3 at y -33.
		pos.y = num * -11;

		GameObject obj = Instantiate(MailPrefab, pos, Quaternion.identity) as GameObject;
		GameObjectCommon.ObjectParent(base.gameObject, obj);
		obj.layer = base.gameObject.layer;
		GameObjectCommon.ChildLayerUnify(obj, gameObject.layer);

        obj.GetComponent<MailReceivingPrefab>().Init();
        obj.GetComponent<MailReceivingPrefab>().MailData = mail;
	    mailList.Add (obj.GetComponent<MailReceivingPrefab>());
	}

	/// <summary>
	/// メールの各ボタンにスクロールを追加.
	/// </summary>
	/// <param name="c">スクロール用イベント</param>
	public void setScroll(Control c)
	{
		foreach (MailReceivingPrefab temp in mailList)
		{
		    temp.cardButton.controlOnMoved    = c.onMoved;
		    temp.cardButton.controlOnPressed  = c.onPressed;
		    temp.cardButton.controlOnReleased = c.onReleased;
		    temp.receivingButton.controlOnMoved    = c.onMoved;
		    temp.receivingButton.controlOnPressed  = c.onPressed;
		    temp.receivingButton.controlOnReleased = c.onReleased;
		    temp.back.controlOnMoved    = c.onMoved;
		    temp.back.controlOnPressed  = c.onPressed;
		    temp.back.controlOnReleased = c.onReleased;
		}
	}

	/// <summary>
	/// カードボタンにタップイベント割り振り.
	/// </summary>
	/// <param name="taped">タップイベント.</param>
	public void setCardTapedEvent(Control.Event taped)
	{
		int num = 0;
        foreach (MailReceivingPrefab temp in mailList) {
            // Added with +=, unlike the receiving button's =; Id is the row's index in mailList.
            temp.cardButton.onTapedEvent += taped;
            temp.cardButton.Id = num;
			num++;
		}
	}

	/// <summary>
	/// 既読ボタン配置
	/// </summary>
	/// <param name="taped"></param>
	public void setReceivingTapedEvent(Control.Event taped)
	{
		int num = 0;
        foreach (MailReceivingPrefab temp in mailList) {
            temp.receivingButton.onTapedEvent = taped;
            temp.receivingButton.Id = num;
			num++;
		}
	}

	/// <summary>
	/// 既読ボタンイベント.
	/// </summary>
	/// <param name="i">Index.</param>
	public void ReceivingTaped(int i)
	{
		this.mailList[i].ReadFlag = true;
	}

	public pot.UsrMailData getMailData(int id)
	{
		return this.mailList[id].MailData;
	}

	public void DeleteMailData(int id)
	{
		// Removes the mail from the user mail data only; the row stays in mailList until the list
		// is rebuilt.
		pot.UsrData.Mail.Data.Remove(this.getMailData(id));
	}

	public void AllDeleteMailData()
	{
		// Read, unprotected mails are collected first and removed afterwards, because removing
		// from a List inside its own foreach throws.
		List<pot.UsrMailData> temp = new List<pot.UsrMailData>();
		foreach(pot.UsrMailData mail in pot.UsrData.Mail.Data)
		{
		    if (mail.AlreadyRead && !mail.Protect)
			{
				temp.Add(mail);
			}
		}
		foreach(pot.UsrMailData mail in temp)
		{
			pot.UsrData.Mail.Data.Remove(mail);
		}
	}

	public bool NewAlreadyMail()
	{
		// Returns true as soon as one unread mail is found; an empty mailbox gives false.
		foreach(pot.UsrMailData mail in pot.UsrData.Mail.Data)
		{
			if(!mail.AlreadyRead)
			{
				return true;
			}
		}
		return false;
	}
}
