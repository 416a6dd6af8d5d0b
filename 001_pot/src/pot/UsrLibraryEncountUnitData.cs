using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The enemies of a game; empty until the server has answered its request.
	/// </summary>
	public class UsrLibraryEncountUnitData
	{
		private List<UsrEncountUnitData> data = new List<UsrEncountUnitData>();

		public UsrLibraryEncountUnitData()
		{
		}

		public UsrLibraryEncountUnitData(List<object> json)
		{
			foreach (object obj in json)
			{
				data.Add(new UsrEncountUnitData(obj as Dictionary<string, object>));
			}
		}

		public List<UsrEncountUnitData> Data
		{
			get { return data; }
		}
	}
}
