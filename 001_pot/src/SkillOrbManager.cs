using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The skill orbs that the player holds, ORB_MAX at most, in a row: a doll can use its skill
/// while there are as many orbs of its attribute as the skill takes (rainbow orbs make up for
/// missing ones), and using it spends them. Every change is told to onDpOrbCheck (the battle
/// window's orb lamps).
/// </summary>
public class SkillOrbManager : MonoBehaviour {
	public const int	ORB_MAX		= 10;
	private const float	ORB_WIDTH	= 0.4f;

	public BattleWindowManager.DpOrbCheck	onDpOrbCheck;

	[SerializeField]
	private GameObject		orbPrefab;
	private List<SkillOrb>	skill_orb_list	= new List<SkillOrb>();

	public List<SkillOrb> SkillOrbList {
		get { return skill_orb_list; }
	}

	public void Init() {
		OrbDeleteAll();
		doCleanup();
	}

	public int OrbCount() {
		return skill_orb_list.FindAll( o => !o.isDelete ).Count;
	}

	public bool CanOrbAdd( CharaAttributeKind attribute ) {
		return OrbCount() < ORB_MAX;
	}

	public void OrbAdd( CharaAttributeKind attribute ) {
		if( !CanOrbAdd( attribute ) ) {
			return;
		}
		GameObject obj	= Instantiate( orbPrefab ) as GameObject;
		obj.SetActive( true );
		obj.name		= attribute.ToString();
		obj.transform.parent	= transform;
		SkillOrb orb	= obj.GetComponent<SkillOrb>();
		orb.attribute	= attribute;
		skill_orb_list.Add( orb );
		changed();
	}

	private int count( CharaAttributeKind attribute ) {
		return skill_orb_list.FindAll( o => !o.isDelete && o.attribute == attribute ).Count;
	}

	/// <summary>
	/// The doll has the orbs that its skill takes.
	/// </summary>
	public bool CanSkill( BaseCharaPrefab bcp ) {
		int need	= bcp.SpendSkillOrbSelf;
		if( need <= 0 ) {
			return false;
		}
		return count( bcp.getCharaParameter().attribute ) + count( CharaAttributeKind.Rainbow ) >= need;
	}

	/// <summary>
	/// Spends num orbs of the attribute, rainbow ones for those missing.
	/// </summary>
	public void OrbDelete( CharaAttributeKind attribute, int num ) {
		foreach( CharaAttributeKind kind in new CharaAttributeKind[] { attribute, CharaAttributeKind.Rainbow } ) {
			foreach( SkillOrb orb in skill_orb_list ) {
				if( num <= 0 ) {
					break;
				}
				if( !orb.isDelete && orb.attribute == kind ) {
					orb.isDelete	= true;
					num--;
				}
			}
		}
		changed();
	}

	public void OrbDeleteAll() {
		foreach( SkillOrb orb in skill_orb_list ) {
			orb.isDelete	= true;
		}
		changed();
	}

	private void changed() {
		if( onDpOrbCheck != null ) {
			onDpOrbCheck( skill_orb_list.FindAll( o => !o.isDelete ) );
		}
	}

	/// <summary>
	/// The orbs stand in a row.
	/// </summary>
	public void doUpdate() {
		int i	= 0;
		foreach( SkillOrb orb in skill_orb_list ) {
			if( !orb.isDelete ) {
				orb.transform.localPosition	= new Vector3( ORB_WIDTH * i++, 0f, 0f );
			}
		}
	}

	/// <summary>
	/// Spent orbs go.
	/// </summary>
	public void doCleanup() {
		foreach( SkillOrb orb in skill_orb_list.ToArray() ) {
			if( orb.isDelete ) {
				skill_orb_list.Remove( orb );
				Destroy( orb.gameObject );
			}
		}
	}
}
