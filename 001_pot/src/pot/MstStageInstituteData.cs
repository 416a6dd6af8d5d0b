/*
 * Reads, from a parsed JSON object, a sheet id and how that sheet's maps connect. Each read passes
 * the field's current value as the fallback for an absent key.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// How the maps of a sheet open one another.
	/// </summary>
	public class MstStageInstituteData
	{
		private int sheet_id;
		private StageConnectionKind connection_kind;

		public MstStageInstituteData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int SheetId
		{
			get { return sheet_id; }
		}

		public StageConnectionKind ConnectionKind
		{
			get { return connection_kind; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.sheet_id = JsonValue.get<int>(json, "sheet_id", this.sheet_id);
			this.connection_kind = JsonValue.get<StageConnectionKind>(json, "connection_kind", this.connection_kind);
		}
	}
}
