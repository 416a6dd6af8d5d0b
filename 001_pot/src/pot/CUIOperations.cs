namespace pot
{
	/// <summary>
	/// The UI operations of the summon plates. SummonPlate names this class through its alias
	/// (POpp) and calls nothing on it, so it holds no member.
	/// </summary>
	public static class CUIOperations
	{
	}
}
