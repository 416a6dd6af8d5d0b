namespace pot
{
	/// <summary>
	/// The exp that one unit of the party earned in a game.
	/// </summary>
	public class UsrGameResultUnit
	{
		private long unit_id;
		private int exp;

		public UsrGameResultUnit(long unit_id, int exp)
		{
			this.unit_id = unit_id;
			this.exp = exp;
		}

	}
}
