using System.Collections.Generic;
using System.Text;

namespace pot
{
	/// <summary>
	/// The player's parties in deck id order, so Data[id] is deck id (quest parties, then the
	/// multiplayer parties from 7 on).
	/// </summary>
	public class UsrLibraryDeckData
	{
		private List<UsrDeckData> data = new List<UsrDeckData>();

		public UsrLibraryDeckData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public List<UsrDeckData> Data
		{
			get { return data; }
		}

		// Null for a deck id that the player doesn't have.
		public UsrDeckData GetDeck(int deck_id)
		{
			return data.Find(obj => obj.DeckID == deck_id);
		}

		public UsrDeckData this[int deck_id]
		{
			get { return GetDeck(deck_id); }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in (List<object>)json["deck"])
			{
				data.Add(new UsrDeckData(obj as Dictionary<string, object>));
			}
			data.Sort((a, b) => a.DeckID - b.DeckID);
		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("{\"deck\":[");
			sb.Append(string.Join(",", data.ConvertAll(deck => deck.toJson()).ToArray()));
			sb.Append("]}");
			return sb.ToString();
		}
	}
}
