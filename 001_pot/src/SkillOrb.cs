using UnityEngine;
using pot;

/// <summary>
/// A skill orb that the player holds: its attribute (a rainbow orb stands for any). Dolls of the
/// attribute spend orbs to use their skills.
/// </summary>
public class SkillOrb : MonoBehaviour {
	public CharaAttributeKind	attribute;
	//	使われて消えるところ
	public bool					isDelete;
}
