namespace pot
{
	/// <summary>
	/// The rarities by their short names, as RarityKind values.
	/// </summary>
	public static class Rarity
	{
		public const RarityKind SR = RarityKind.SR;
	}
}
