using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The class-change materials that the player holds.
	/// </summary>
	public class UsrLibraryCcMaterialData
	{
		private List<UsrCcMaterialData> data = new List<UsrCcMaterialData>();

		public UsrLibraryCcMaterialData(Dictionary<string, object> json)
		{
			foreach (object obj in (List<object>)json["cc_material"])
			{
				data.Add(new UsrCcMaterialData(obj as Dictionary<string, object>));
			}
		}

		public List<UsrCcMaterialData> Data
		{
			get { return data; }
		}

		// Null for a material that the player has never held.
		public UsrCcMaterialData Get(CC_Material kind)
		{
			return data.Find(obj => obj.Id == kind);
		}
	}
}
