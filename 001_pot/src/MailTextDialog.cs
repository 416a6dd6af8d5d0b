/*
 * Shows one mail's subject and body and shows or hides the action buttons by its protect flag.
 * init also calls pot.UsrData.reciveMail for the mail, with a callback that does nothing.
 */
using UnityEngine;

public class MailTextDialog : CommonDialog
{
	[SerializeField]
	TextMesh		subject;
	
	[SerializeField]
	TextMesh		sentence;
	
	[SerializeField]
	SpriteRenderer	protect_mark;
	
	pot.UsrMailData		mail_data;
	
	public pot.UsrMailData MailData { get { return mail_data; } }
	
	public bool Protect
	{
		set
		{
			if(protect_mark != null)
				protect_mark.enabled = value;
			
			// Buttons 2 and 3 are shown only when unprotected, and 4 and 100 only when protected;
			// id 1 and other ids are left as they are.
			foreach(Control buton in buttons)
			{
				switch(buton.Id)
				{
					case 1:
					break;//"▼すべて受け取る"
					case 2:
						buton.gameObject.SetActive(!value);
					break;//"▼受け取る"
					case 3:
						buton.gameObject.SetActive(!value);
					break;//"▼削除"
					case 4:
						buton.gameObject.SetActive(value);
					break;//"▼プロテクト解除"

					case 100:
						buton.gameObject.SetActive(value);
						break;
				}
			}
		}
	}
	
	void init(pot.UsrMailData mail)
	{
		mail_data = mail;
		// A null mail leaves the texts, buttons and protect mark as the prefab set them.
		if(mail_data == null) return;
		
		if(subject != null) subject.text = mail_data.Subject;
		if(sentence != null) sentence.text = mail_data.Sentence;
		
		Protect = mail_data.Protect;
		pot.UsrData.reciveMail(mail_data.MailID, (int status , object result , object usr_data) => {
		}, null);
	}
	
	public static MailTextDialog show_mailtext(GameObject prefab , pot.UsrMailData mail)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
		MailTextDialog dlg = obj.GetComponent<MailTextDialog>();
		dlg.init(mail);
		return dlg;
	}
	
	protected override void onTapedEvent(Control sender, int id, int status)
	{
		_result = (eResult)id;
		
		switch(_result)
		{
			case eResult.ok : case eResult.yes : case eResult.no : 
				AnimeState = eStatus.close_out;
			break;
			// Any other id skips the close-out animation and ends the dialog at once.
			default:
			_status = eStatus.end;
			break;
		}
	}
}
