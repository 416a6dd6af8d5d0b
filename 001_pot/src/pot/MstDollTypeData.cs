using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// What a doll type does in battle: where it moves, and whether a doll put on it fuses and by how much.
	/// </summary>
	public class MstDollTypeData
	{
		private DollAttackType type;
		private PlaceType move_type;
		private bool fusion;
		private float fusion_ratio;

		public MstDollTypeData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public DollAttackType Type
		{
			get { return type; }
		}

		public PlaceType MoveType
		{
			get { return move_type; }
		}

		public bool isFusion
		{
			get { return fusion; }
		}

		public float FusionRaito
		{
			get { return fusion_ratio; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.type = JsonValue.get<DollAttackType>(json, "type", this.type);
			this.move_type = JsonValue.get<PlaceType>(json, "move_type", this.move_type);
			this.fusion = JsonValue.get<bool>(json, "fusion", this.fusion);
			this.fusion_ratio = JsonValue.get<float>(json, "fusion_ratio", this.fusion_ratio);
		}
	}
}
