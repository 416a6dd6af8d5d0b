using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// One master unit in the player's picture book.
	/// </summary>
	public class UsrBookUnitData
	{
		private int mst_id;

		public UsrBookUnitData(int mst_id)
		{
			this.mst_id = mst_id;
		}

		public int MstID
		{
			get { return mst_id; }
		}

		public MstUnitData MstUnitData
		{
			get { return MstData.GetUnit(mst_id); }
		}
	}
}
