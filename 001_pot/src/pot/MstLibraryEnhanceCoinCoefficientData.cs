using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The coins per point of experience by kind of enhancement; null for a kind that the table leaves out.
	/// </summary>
	public class MstLibraryEnhanceCoinCoefficientData
	{
		private List<MstEnhanceCoinCoefficientData> data = new List<MstEnhanceCoinCoefficientData>();

		public MstLibraryEnhanceCoinCoefficientData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstEnhanceCoinCoefficientData Get(EnhanceCoinCoefficientKind kind)
		{
			return data.Find(a => a.Kind == kind);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstEnhanceCoinCoefficientData(obj as Dictionary<string, object>));
			}
		}
	}
}
