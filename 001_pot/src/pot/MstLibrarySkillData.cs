using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The skills by id; null for an id that the table leaves out (0 is no skill).
	/// </summary>
	public class MstLibrarySkillData
	{
		private Dictionary<int, MstSkillData> data = new Dictionary<int, MstSkillData>();

		public MstLibrarySkillData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstSkillData this[int id]
		{
			get
			{
				MstSkillData skill;
				return data.TryGetValue(id, out skill) ? skill : null;
			}
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				MstSkillData skill = new MstSkillData(obj as Dictionary<string, object>);
				data.Add(skill.Id, skill);
			}
		}
	}
}
