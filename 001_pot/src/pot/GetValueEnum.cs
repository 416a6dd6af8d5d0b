namespace pot
{
	/// <summary>
	/// The names that the screens show for values of the master's enums.
	/// </summary>
	public static class GetValueEnum
	{
		static readonly string[] rarity_name = { "", "N", "HN", "R", "HR", "SR", "SSR", "L" };

		public static string GetRarityName(RarityKind rarity)
		{
			return rarity_name[(int)rarity];
		}

		public static string GetCcMaterialName(CC_Material kind)
		{
			return MstData.LibraryClassChangeListData.Get(kind).Name;
		}
	}
}
