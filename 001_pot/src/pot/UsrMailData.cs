/*
 * Holds one mail's fields, filled by loadJson from the constructor and again whenever the mailbox
 * reloads with a reply that still lists this mail. Only the read and protect flags can also be
 * changed locally through their setters. A later loadJson reads them again from the reply, on the
 * same object.
 */
using System;
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// One mail in the player's mailbox; the server hands out its gift when it is received.
	/// </summary>
	public class UsrMailData
	{
		//	メールID							mail_id
		private long mail_id;
		//	送信者名							sender_name
		private string sender_name = "";
		//	送信者キャラ（0:なし）				sender_chara_id
		private long sender_chara_id;
		//	件名								subject
		private string subject = "";
		//	本文								sentence
		private string sentence = "";
		//	送信日時							transmit_date
		private DateTime transmit_date;
		//	既読								read
		private bool already_read;
		//	保護								protect
		private bool protect;

		public UsrMailData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public long MailID
		{
			get { return mail_id; }
		}

		public string SenderName
		{
			get { return sender_name; }
		}

		public long SenderCharaID
		{
			get { return sender_chara_id; }
		}

		public string Subject
		{
			get { return subject; }
		}

		public string Sentence
		{
			get { return sentence; }
		}

		public DateTime TransmitDate
		{
			get { return transmit_date; }
		}

		public bool AlreadyRead
		{
			get { return already_read; }
			set { already_read = value; }
		}

		public bool Protect
		{
			get { return protect; }
			set { protect = value; }
		}

		/// <summary>
		/// This is called both for a new mail and for an existing object kept across mailbox
		/// reloads, so each field passes its current value as the fallback rather than a fixed
		/// default.
		/// </summary>
		public void loadJson(Dictionary<string, object> json)
		{
			mail_id = JsonValue.get<long>(json, "mail_id", mail_id);
			sender_name = JsonValue.get<string>(json, "sender_name", sender_name);
			sender_chara_id = JsonValue.get<long>(json, "sender_chara_id", sender_chara_id);
			subject = JsonValue.get<string>(json, "subject", subject);
			sentence = JsonValue.get<string>(json, "sentence", sentence);
			transmit_date = JsonValue.get<DateTime>(json, "transmit_date", transmit_date);
			// The JSON key here is read, while the field it fills is already_read.
			already_read = JsonValue.get<bool>(json, "read", already_read);
			protect = JsonValue.get<bool>(json, "protect", protect);
		}
	}
}
