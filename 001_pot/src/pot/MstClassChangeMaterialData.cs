using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A material that the class change of a unit of a rarity and attribute needs, and how many.
	/// </summary>
	public class MstClassChangeMaterialData
	{
		private RarityKind rarity;
		private CharaAttributeKind attribute;
		private CC_Material material_kind;
		private int amount;

		public MstClassChangeMaterialData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public RarityKind Rarity
		{
			get { return rarity; }
		}

		public CharaAttributeKind Attribute
		{
			get { return attribute; }
		}

		public CC_Material MaterialKind
		{
			get { return material_kind; }
		}

		public int Amount
		{
			get { return amount; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.rarity = JsonValue.get<RarityKind>(json, "rarity", this.rarity);
			this.attribute = JsonValue.get<CharaAttributeKind>(json, "attribute", this.attribute);
			this.material_kind = JsonValue.get<CC_Material>(json, "material_kind", this.material_kind);
			this.amount = JsonValue.get<int>(json, "amount", this.amount);
		}
	}
}
