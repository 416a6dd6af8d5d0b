using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// One item that a player gets or may get: its kind and amount, the unit when it is a unit,
	/// the class-change material when it is one, and the treasure box that holds it.
	/// </summary>
	public class UsrItemContainer
	{
		//	アイテムID						id
		private int id;
		//	種類								item_kind
		private ItemKind item_kind;
		//	個数								amount
		private int amount;
		//	宝箱								container
		private ContainerKind container_kind;
		//	マスターID（ユニットのとき）			mst_id
		private int mst_id;
		//	クラスチェンジ素材					cc_material
		private CC_Material cc_material;
		//	ユニット							unit
		private UsrUnitData unit_data;

		UsrItemContainer()
		{
		}

		public UsrItemContainer(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int ID
		{
			get { return id; }
		}

		public ItemKind itemKind
		{
			get { return item_kind; }
		}

		public int itemAmount
		{
			get { return amount; }
		}

		public ContainerKind containerKind
		{
			get { return container_kind; }
		}

		public int MstID
		{
			get { return mst_id; }
		}

		public CC_Material CcMaterialType
		{
			get { return cc_material; }
		}

		public UsrUnitData unitData
		{
			get { return unit_data; }
		}

		// One orb, which a battle makes for itself.
		public static UsrItemContainer OrbCreate()
		{
			UsrItemContainer item = new UsrItemContainer();
			item.item_kind = ItemKind.orb;
			item.amount = 1;
			return item;
		}

		public void loadJson(Dictionary<string, object> json)
		{
			id = JsonValue.get<int>(json, "id", id);
			item_kind = JsonValue.get<ItemKind>(json, "item_kind", item_kind);
			amount = JsonValue.get<int>(json, "amount", amount);
			container_kind = JsonValue.get<ContainerKind>(json, "container", container_kind);
			mst_id = JsonValue.get<int>(json, "mst_id", mst_id);
			cc_material = JsonValue.get<CC_Material>(json, "cc_material", cc_material);
			if (json.ContainsKey("unit") && json["unit"] != null)
			{
				unit_data = new UsrUnitData(json["unit"] as Dictionary<string, object>);
				mst_id = unit_data.MstID;
			}
		}
	}
}
