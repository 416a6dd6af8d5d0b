/*
 * Loads the "items", "tips" and "tutorial" lists of one JSON object, all of which must be present,
 * into lookups by key, by tip number and by tutorial id.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The texts of the game by key (dialogs, plates, speeches), the battle tips (numbered from 1)
	/// and the tutorial texts by number. A key that is not there throws.
	/// </summary>
	public class MstLibraryTextData
	{
		private Dictionary<string, string> data = new Dictionary<string, string>();
		private List<string> tips_title = new List<string>();
		private List<string> tips_sentence = new List<string>();
		private Dictionary<int, string> tutorial = new Dictionary<int, string>();

		public MstLibraryTextData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public string this[string key]
		{
			get { return data[key]; }
		}

		public int GetTipsCount
		{
			get { return tips_title.Count; }
		}

		public string GetTipsTitleText(int id)
		{
			// Tip ids start at 1: id 1 reads index 0, and id 0 or an id above GetTipsCount throws
			// ArgumentOutOfRangeException.
			return tips_title[id - 1];
		}

		public string GetTipsSentenceText(int id)
		{
			return tips_sentence[id - 1];
		}

		public string GetTutorialText(int id)
		{
			// Throws KeyNotFoundException for an id with no tutorial row.
			return tutorial[id];
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				Dictionary<string, object> row = obj as Dictionary<string, object>;
				// A repeated key throws ArgumentException on Add.
				data.Add(JsonValue.get<string>(row, "key", null), JsonValue.get<string>(row, "text", ""));
			}
			foreach (object obj in json["tips"] as List<object>)
			{
				Dictionary<string, object> row = obj as Dictionary<string, object>;
				// Title and sentence are added as a pair, so both lists keep the same length and
				// index n belongs to one tip.
				tips_title.Add(JsonValue.get<string>(row, "title", ""));
				tips_sentence.Add(JsonValue.get<string>(row, "sentence", ""));
			}
			foreach (object obj in json["tutorial"] as List<object>)
			{
				Dictionary<string, object> row = obj as Dictionary<string, object>;
				tutorial.Add(JsonValue.get<int>(row, "id", 0), JsonValue.get<string>(row, "text", ""));
			}
		}
	}
}
