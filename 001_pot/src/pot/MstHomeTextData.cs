/*
 * One page text of the home menu book, a key and its sentence, read from a parsed JSON object at
 * construction.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A page text of the home menu book.
	/// </summary>
	public class MstHomeTextData
	{
		private string key;
		private string sentence;

		public MstHomeTextData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public string Key
		{
			get { return key; }
		}

		public string Sentence
		{
			get { return sentence; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			// The key is what MstLibraryHomeTextData.Get compares by string equality.
			this.key = JsonValue.get<string>(json, "key", this.key);
			this.sentence = JsonValue.get<string>(json, "sentence", this.sentence);
		}
	}
}
