using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The player's mailbox.
	/// </summary>
	public class UsrLibraryMailData
	{
		private List<UsrMailData> data = new List<UsrMailData>();

		public UsrLibraryMailData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public List<UsrMailData> Data
		{
			get { return data; }
		}

		// A reply reloads the mailbox in place, as the mail screen holds it and its mails: a mail
		// that is still there keeps its object, those gone are dropped and new ones added.
		public void loadJson(Dictionary<string, object> json)
		{
			List<UsrMailData> loaded = new List<UsrMailData>();
			foreach (object obj in (List<object>)json["mail"])
			{
				Dictionary<string, object> one = obj as Dictionary<string, object>;
				UsrMailData mail = data.Find(m => m.MailID == JsonValue.get<long>(one, "mail_id", 0));
				if (mail == null)
				{
					mail = new UsrMailData(one);
				}
				else
				{
					mail.loadJson(one);
				}
				loaded.Add(mail);
			}
			data.Clear();
			data.AddRange(loaded);
		}
	}
}
