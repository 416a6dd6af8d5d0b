using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The lines of the telop bar by the scene that shows them; each call picks one of the
	/// scene's lines at random.
	/// </summary>
	public class MstLibraryTelopData
	{
		public enum SecenKind
		{
			_none_,
			Menu,
			Doll,
			DollEnhance,
			Quest,
			Summon,
			Shop,
			Event,
		}

		private List<MstTelopData> data = new List<MstTelopData>();

		public MstLibraryTelopData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		// Null when the scene has no line.
		public MstTelopData GetTelopData(SecenKind kind)
		{
			List<MstTelopData> lines = data.FindAll(a => a.Scene == kind);
			if (lines.Count == 0)
			{
				return null;
			}
			return lines[Env.Random.Next(lines.Count)];
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstTelopData(obj as Dictionary<string, object>));
			}
		}
	}
}
