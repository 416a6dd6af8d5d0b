using System.Collections.Generic;
using System.Text;

namespace pot
{
	/// <summary>
	/// One party: five slots of units. The screens may set a slot of Units directly; the party goes
	/// to the server as the ids of the units in it.
	/// </summary>
	public class UsrDeckData
	{
		public const int SLOTS = 5;

		private int deck_id;
		private UsrUnitData[] units = new UsrUnitData[SLOTS];

		public UsrDeckData(int deck_id)
		{
			this.deck_id = deck_id;
		}

		public UsrDeckData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int DeckID
		{
			get { return deck_id; }
		}

		public UsrUnitData[] Units
		{
			get { return units; }
		}

		// Null empties the slot.
		public void setUnit(int num, UsrUnitData unit)
		{
			units[num] = unit;
		}

		public void loadJson(Dictionary<string, object> json)
		{
			deck_id = JsonValue.get<int>(json, "deck_id", deck_id);
			List<object> ids = (List<object>)json["unit_id"];
			for (int i = 0; i < SLOTS; i++)
			{
				long id = i < ids.Count ? System.Convert.ToInt64(ids[i]) : 0;
				units[i] = id != 0 ? UsrData.GetUnit(id) : null;
			}
		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("{");
			sb.Append(JsonValue.encode("deck_id", deck_id));
			sb.Append(",\"unit_id\":[");
			sb.Append(string.Join(",", System.Array.ConvertAll(units, u => u != null ? u.UnitID.ToString() : "0")));
			sb.Append("]}");
			return sb.ToString();
		}
	}
}
