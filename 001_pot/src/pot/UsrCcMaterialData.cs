using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// How many of one class-change material the player holds.
	/// </summary>
	public class UsrCcMaterialData
	{
		private CC_Material id;
		private int num;

		public UsrCcMaterialData(Dictionary<string, object> json)
		{
			id = JsonValue.get<CC_Material>(json, "cc_material", id);
			num = JsonValue.get<int>(json, "num", num);
		}

		public CC_Material Id
		{
			get { return id; }
		}

		public int Num
		{
			get { return num; }
			set { num = value; }
		}
	}
}
