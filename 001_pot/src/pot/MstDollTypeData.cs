using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// What a doll type does in battle: where it moves, and whether a doll put on it fuses and by how much;
	/// how it attacks (the means, the cells around the target that an attack also hits, the
	/// seconds between attacks and the effect of a hit), and what an enemy that it defeats gives:
	/// cost, and the chance (percent) that the orb of the defeat is drawn again.
	/// </summary>
	public class MstDollTypeData
	{
		private DollAttackType type;
		private PlaceType move_type;
		private bool fusion;
		private float fusion_ratio;
		private AttackMeans attack_means = AttackMeans.ProximityPhysicsAttack;
		private float attack_range;
		private float attack_interval = 1.0f;
		private int hit_effect_id;
		private int overthrow_sc;
		private int relottery_orb;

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

		public AttackMeans AttackMeans
		{
			get { return attack_means; }
		}

		public float AttackRange
		{
			get { return attack_range; }
		}

		public float AttackInterval
		{
			get { return attack_interval; }
		}

		public int HitEffectID
		{
			get { return hit_effect_id; }
		}

		public int OverthrowSc
		{
			get { return overthrow_sc; }
		}

		public int RelotteryOrb
		{
			get { return relottery_orb; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.type = JsonValue.get<DollAttackType>(json, "type", this.type);
			this.move_type = JsonValue.get<PlaceType>(json, "move_type", this.move_type);
			this.fusion = JsonValue.get<bool>(json, "fusion", this.fusion);
			this.fusion_ratio = JsonValue.get<float>(json, "fusion_ratio", this.fusion_ratio);
			this.attack_means = JsonValue.get<AttackMeans>(json, "attack_means", this.attack_means);
			this.attack_range = JsonValue.get<float>(json, "attack_range", this.attack_range);
			this.attack_interval = JsonValue.get<float>(json, "attack_interval", this.attack_interval);
			this.hit_effect_id = JsonValue.get<int>(json, "hit_effect_id", this.hit_effect_id);
			this.overthrow_sc = JsonValue.get<int>(json, "overthrow_sc", this.overthrow_sc);
			this.relottery_orb = JsonValue.get<int>(json, "relottery_orb", this.relottery_orb);
		}
	}
}
