using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// How the maps of each quest sheet open; null for a sheet that the table leaves out.
	/// </summary>
	public class MstLibraryStageInstituteData
	{
		private List<MstStageInstituteData> data = new List<MstStageInstituteData>();

		public MstLibraryStageInstituteData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstStageInstituteData Get(int sheet_id)
		{
			return data.Find(a => a.SheetId == sheet_id);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstStageInstituteData(obj as Dictionary<string, object>));
			}
		}
	}
}
