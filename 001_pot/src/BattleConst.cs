/*
 * Declares integer enumerations for battle animation, attack steps, enemy spawning, game and
 * screen phases and effects, plus map and skill constants grouped in two static classes. The file
 * holds no logic, and every member carries an explicit value, so the numbers stay fixed if names
 * are reordered or new ones are added.
 */
using UnityEngine;

public enum AnimeAction {
	StandBy		= 0 ,
	Move		= 1 ,
	Attack		= 2 ,
	Paralysis	= 3 ,
	Damage		= 4 ,
	Vanish		= 5 ,
}

/// <summary>
/// Steps run from 0 to 16 in the order listed, from StandBy to End, so comparing two phases
/// numerically compares their place in that sequence.
/// </summary>
public enum AttackPhase {
	StandBy				= 0 ,
	AttackForwardBegin	= 1 ,
	AttackForward		= 2 ,
	AttackForwardEnd	= 3 ,
	AttackBegin			= 4 ,
	Attack				= 5 ,
	AttackEnd			= 6 ,
	Weapon				= 7 ,
	WeaponWait			= 8 ,
	AttackBackBegin		= 9 ,
	AttackBack			= 10 ,
	AttackBackEnd		= 11 ,
	DamageChk			= 12 ,
	Paralysis			= 13 ,
	Damage				= 14 ,
	Vanish				= 15 ,
	End					= 16 ,
}

public enum CharaDataKind {
	TowerData	= 0 ,
	EnemyData	= 1 ,
}

public enum CharaStatusKind {
	Hp		= 0 ,
	Attack	= 1 ,
	Defense	= 2 ,
}

public enum EffectKind {
	Nullify	= 0 ,
	Attack	= 1 ,
}

public enum EnemyCreatePhase {
	Init			= 0 ,
	StandBy			= 1 ,
	BossStandBy		= 2 ,
	BossEffect		= 3 ,
	Effect			= 4 ,
	Create			= 5 ,
	Wait			= 6 ,
	End				= 7 ,
	Comeback		= 8 ,
}

public enum GameState {
	Welcome		= 0 ,
	Playing		= 1 ,
	Gameover	= 2 ,
}

public enum ObjectHoldKind {
	TowerCreate	= 0 ,
	TowerDelete	= 1 ,
	ItemCreate	= 2 ,
}

public enum PhaseKind {
	SyncStatus			= 0 ,
	LoadStage			= 1 ,
	StartShow			= 2 ,
	Initialization		= 3 ,
	ReadWait			= 4 ,
	Main				= 5 ,
	Cutin				= 6 ,
	DollSkill			= 7 ,
	Menu				= 8 ,
	Pause				= 9 ,
	TutorialPause		= 10 ,
	TutorialPauseMain	= 11 ,
	GameOver			= 12 ,
	GameClear			= 13 ,
	Exit				= 14 ,
	Wait				= 15 ,
	PhotonError			= 16 ,
}

public enum StatusVariation {
	Paralysis	= 0 ,
	Up			= 1 ,
	Down		= 2 ,
}

public enum ValueKind {
	Fixing			= 0 ,
	Comparatively	= 1 ,
}

public static class MapConst {
	/// <summary>
	/// SET_SIZE_MAX is SET_SIZE_SIDE squared: a 3 by 3 block has 9 cells.
	/// </summary>
	public const int SET_SIZE_SIDE = 3 ;
	public const int SET_SIZE_MAX = 9 ;

	/// <summary>
	/// Values from 16 up are multiples of 16 and sit apart from the basic kinds 0 to 5. ERROR is
	/// 65, just past RangeUp.
	/// </summary>
	public enum PlaceKind {
		SetTower	= 0 ,
		Floot		= 1 ,
		Treasure	= 2 ,
		Wall		= 3 ,
		EnemyPos	= 4 ,
		HandDrop	= 5 ,
		Landing		= 16 ,
		Recovery	= 32 ,
		Volcano		= 48 ,
		RangeUp		= 64 ,
		ERROR		= 65 ,
	}

	public enum StandByDirectionKind {
		Left	= 0 ,
		Right	= 1 ,
	}
}

public static class SkillConst {
	public enum SkillActuateLevel {
		Level_A	= 0 ,
		Level_B	= 1 ,
		Level_C	= 2 ,
		Level_D	= 3 ,
	}
}
