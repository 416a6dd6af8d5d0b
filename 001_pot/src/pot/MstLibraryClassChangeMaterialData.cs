using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The materials of class changes, by the rarity and attribute of the unit that changes.
	/// </summary>
	public class MstLibraryClassChangeMaterialData
	{
		private List<MstClassChangeMaterialData> data = new List<MstClassChangeMaterialData>();

		public MstLibraryClassChangeMaterialData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		// Empty for a unit that does not change.
		public List<MstClassChangeMaterialData> GetAll(RarityKind rarity, CharaAttributeKind attribute)
		{
			return data.FindAll(a => a.Rarity == rarity && a.Attribute == attribute);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstClassChangeMaterialData(obj as Dictionary<string, object>));
			}
		}
	}
}
