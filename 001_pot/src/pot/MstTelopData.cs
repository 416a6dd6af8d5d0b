using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// One line of the telop bar and the scene that shows it.
	/// </summary>
	public class MstTelopData
	{
		private MstLibraryTelopData.SecenKind scene;
		private string sentence;

		public MstTelopData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstLibraryTelopData.SecenKind Scene
		{
			get { return scene; }
		}

		public string Sentence
		{
			get { return sentence; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.scene = JsonValue.get<MstLibraryTelopData.SecenKind>(json, "scene", this.scene);
			this.sentence = JsonValue.get<string>(json, "sentence", this.sentence);
		}
	}
}
