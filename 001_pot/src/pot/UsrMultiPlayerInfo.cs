/*
 * Captures a room player either from the current UsrData.Status or from a JSON object, and toJson
 * writes the same keys back, so one player's Json can be parsed by the other constructor. The
 * party is a fresh UsrDeckData whose slots are filled one by one with setUnit.
 */
using System.Collections.Generic;
using System.Text;

namespace pot
{
	/// <summary>
	/// A player of a multiplayer room as the room's properties carry them: name, rank and the
	/// units of the multiplayer party.
	/// </summary>
	public class UsrMultiPlayerInfo
	{
		private long player_id;
		private string name = "";
		private int rank;
		private UsrDeckData party = new UsrDeckData(0);

		// The current player with the current multiplayer party.
		public UsrMultiPlayerInfo()
		{
			player_id = UsrData.Status.PlayerID;
			name = UsrData.Status.PlayerName;
			rank = UsrData.Status.Rank;
			UsrDeckData deck = UsrData.Status.CurrentMultiDeck;
			// With no current multiplayer deck the loop does not run, and the party stays as its
			// field initialiser left it.
			for (int i = 0; deck != null && i < UsrDeckData.SLOTS; i++)
			{
				party.setUnit(i, deck.Units[i]);
			}
		}

		public UsrMultiPlayerInfo(Dictionary<string, object> json)
		{
			player_id = JsonValue.get<long>(json, "player_id", player_id);
			name = JsonValue.get<string>(json, "name", name);
			rank = JsonValue.get<int>(json, "rank", rank);
			List<object> units = json.ContainsKey("party") ? json["party"] as List<object> : null;
			// Reads at most SLOTS entries: a longer list is cut off, a shorter one leaves the
			// later slots untouched, and a null or non-object entry sets its slot to null.
			for (int i = 0; units != null && i < units.Count && i < UsrDeckData.SLOTS; i++)
			{
				Dictionary<string, object> unit = units[i] as Dictionary<string, object>;
				party.setUnit(i, unit != null ? new UsrUnitData(unit) : null);
			}
		}

		public string PlayerName
		{
			get { return name; }
		}

		public int Rank
		{
			get { return rank; }
		}

		public UsrDeckData Party
		{
			get { return party; }
		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("{");
			sb.Append(JsonValue.encode("player_id", player_id)).Append(",");
			sb.Append(JsonValue.encode("name", name)).Append(",");
			sb.Append(JsonValue.encode("rank", rank)).Append(",");
			sb.Append("\"party\":[");
			for (int i = 0; i < UsrDeckData.SLOTS; i++)
			{
				if (i > 0)
				{
					sb.Append(",");
				}
				// Every slot is written, an empty one as JSON null, so the array always has SLOTS
				// entries and keeps each unit at its slot position for the constructor.
				sb.Append(party.Units[i] != null ? party.Units[i].toJson() : "null");
			}
			sb.Append("]}");
			return sb.ToString();
		}

		public string Json
		{
			get { return toJson(); }
		}
	}
}
