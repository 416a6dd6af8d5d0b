/// <summary>
/// Texts formatted for the screens' text meshes.
/// </summary>
public static class CommonStringFormat
{
	/// <summary>
	/// The name of a skill, or "なし" (none) for no skill.
	/// </summary>
	public static string SkillNameTextMesh(pot.MstSkillData skill)
	{
		return (skill != null) ? skill.SkillName : "なし";
	}
}
