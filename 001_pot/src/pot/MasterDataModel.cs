/*
 * Declares the master-data enumerations in namespace pot for encounter groups, stone uses,
 * materials, attributes, doll classes and types, items, rarities, skills, stages and attack kinds,
 * plus a small Constant class. Many enums count on implicitly from their first member, so a value
 * depends on its position and inserting a name shifts every later one. Others pin values
 * explicitly or add alias names that share a number with an earlier member. TargetAttribute is the
 * only enum marked [Flags].
 */
using UnityEngine;
using System;
using System.Security.Cryptography;


using pot;

namespace pot {
//----------------
public enum EncountGroupTypes {
	wave                ,
	boss                ,
	initial             ,
	summon              ,
}

public enum UseStoneType {
	_none_			 =	0 ,
	stamina_recovery =	1 ,
	stage_continue   =	2 ,
	rare_summon      =	3 ,
	guild_summon     =	4 ,
	box_extend       =	5 ,
	event_summon     =	6 ,
}

public enum SkilActivity  {
	A          =0 ,
	B          =1 ,
	C          =2 ,
	D          =3 ,
}


public enum IndividualsValueType {
	/// <summary>
	/// Values come from position: cost_recovery_time is 1 and friend_getGP is 17, so inserting a
	/// member moves the number of every member after it.
	/// </summary>
	_none_ 					= 0 ,
	cost_recovery_time			,
	normalSummon_needGP         ,
	rareSummon_needTicket       ,
	daysEvent_getGP             ,
	bossEvent_getGP             ,
	fridayEvent_getGP           ,
	enhanceEvent_getGP          ,
	vs_candidate_resetTime      ,
	vs_candidate_menber         ,
	vs_participation_reward     ,
	vs_defence_win_getGP        ,
	vs_helper_getGP             ,
	reput_doll_hpRecovery       ,  //リピート報酬ドールの何％で回復するか。
	reput_doll_addCost          ,  //リピート報酬ドールでコスト回復の為に加算されるコスト量。 ExpでもThronでもこれから引く。
	stamina_recovery            ,
	adventurer_getGP            ,
	friend_getGP                ,
}


public enum CC_Material {
	_none_		,
	thread		,
	scissors	,
	cloth		,

	/// <summary>
	/// rainbow_dorry is 4. After it come groups of three per element: water is 5 to 7, wood 8 to
	/// 10, light 11 to 13 and darkness 14 to 16. So thread_wood is 8 and cloth_darkness is 16.
	/// </summary>
	rainbow_dorry	,

	thread_water	,
	scissors_water	,
	cloth_water		,

	thread_wood		,
	scissors_wood	,
	cloth_wood		,

	thread_light	,
	scissors_light	,
	cloth_light		,

	thread_darkness	,
	scissors_darkness,
	cloth_darkness	,

}

public enum CharaAttributeKind  //火、水、木、光、暗黒、虹 6種
{
	_none_ = 0 ,
	Fire = 1  ,
	Water   ,
	Wood    ,
	Light   ,
	Dark    ,
	/// <summary>
	/// Dark reaches 5 by counting on from Fire = 1, and Darkness is pinned to 5 as well, so the two
	/// names share one value. Rainbow counts on from Darkness and is 6.
	/// </summary>
	Darkness = 5 ,
	Rainbow ,
}

//組み合わせ結果
public enum ComposeResultType {
	_none_ = 0,
	success_great,    // 大成功
	success_super,    // 0確成功
	evolve,           // 進化
	limit_break       // 限界突破
}

public enum ContainerKind {
	_none_ = 0,
	wood ,
	bronze ,
	silver ,
	gold ,
}

public enum DamageType {
	_none_ 					= 0 ,
	physics                 ,
	magic                   ,
	recovery                ,
	support                 ,
}


public enum DollAttackType {
	_none_ ,
	fighter        ,
	thief          ,
	guardian       ,
	trick_star     ,
	berserker      ,
	cavalier       ,
	ambidexter     ,
	rune_knight    ,
	magic_killer   ,
	archer         ,
	spirit         ,
	witch          ,
	arcana         ,
	healer         ,
	pixie          ,
	hunter         ,
	dragon         ,
	angel          ,
	dorry          ,

	gate           ,
	underground    ,
	itme_bomb      ,
	frog           ,
	cannon         ,
	summoner       ,
	psychics       ,// 超能力者
	metal_slime    ,// メタルスライム
	ninja          ,// 忍者
	ghost          ,// 幽霊
	sperm          ,// 精子
	magician       ,// 魔法使い
	sumo_wrestler  ,// 力士
	MOUKINRUI      ,// 猛禽類
	vampire        ,// 吸血鬼
	landing_dragon ,// 落下種
	gib_boss       ,// ジブボス
	haste          ,//憑依中
	fusion         ,// 合成獣
	golem          ,// ゴーレム
	dark_clouds_drifting ,//暗雲を漂わせるもの
	devil          ,// 悪魔
	club_man       , //棍棒男
	wyburn         ,// ウィッチバーン

	test_125 ,
	test_150 ,
	test_175 ,
	test_200 ,
	test_225 ,
	test_250 ,

	/// <summary>
	/// The _2 and _3 series list the same 16 classes in the same order, leaving out spirit, angel
	/// and dorry. A _3 member is therefore 16 above its _2 counterpart, so thief_3 equals thief_2
	/// plus 16. No fixed gap links the base names to the _2 series.
	/// </summary>
	fighter_2 ,
	thief_2 ,
	guardian_2 ,
	trick_star_2 ,
	berserker_2 ,
	cavalier_2 ,
	ambidexter_2 ,
	rune_knight_2 ,
	magic_killer_2 ,
	archer_2 ,
	witch_2 ,
	arcana_2 ,
	healer_2 ,
	pixie_2 ,
	hunter_2 ,
	dragon_2 ,

	fighter_3 ,
	thief_3  ,
	guardian_3 ,
	trick_star_3 ,
	berserker_3 ,
	cavalier_3 ,
	ambidexter_3 ,
	rune_knight_3 ,
	magic_killer_3 ,
	archer_3 ,
	witch_3 ,
	arcana_3 ,
	healer_3 ,
	pixie_3 ,
	hunter_3 ,
	dragon_3 ,

	mikatanodragon ,

    debug,
}

//ドールが魔法系か物理系か補助か
public enum DollTyep {
	_none_ = 0 ,
	enhance , // 強化
	evolve , // 進化
	disability , // 妨害
	attack , // 攻撃
	defence  , // 防御
	recovery  ,// 回復
	support   ,//補助
}

//ドロップアイテムの種類
public enum DropItemType {
	_none_ = 0 ,
	Coin = 1 ,
	Stone		 ,
	Soul		 ,//底力
	Map		 ,
	RareMap		 ,
	RareGacha	 ,//レアガチャ券[EV付き]
	SpiritSupport,//魔法[SR]
	SpiritRare	 ,//魔法[HR]
	GachaPoint1  ,//ガチャポイント1
	GachaPoint2  ,//ガチャポイント2
}

public enum EAchievement{

	_none_			,
	/// <summary>
	/// The values work as bits 1, 2 and 4, and ACHEVEMENT_ALL is 7, their OR. NONE, SUB1 and SUB2
	/// are aliases for 0, 2 and 4. Without [Flags], ToString on a combination such as 3 gives the
	/// number.
	/// </summary>
	ACHEVEMENT_1	,
	ACHEVEMENT_2	,
	ACHEVEMENT_3	= 4 ,
	ACHEVEMENT_ALL	= 7 ,
	ACHEVEMENT_NONE	= _none_ ,
	ACHEVEMENT_SUB1	= ACHEVEMENT_2 ,
	ACHEVEMENT_SUB2	= ACHEVEMENT_3 ,
}

public enum EnhanceCoinCoefficientKind {
	_none_ ,
	enhance ,
}

public enum FriendStatus {
	_none_	,
	friend  ,
	request ,
	reject  ,
}

public enum GachaKind {
	nomal ,
	rare ,
	soul_c ,
}

public enum ItemKind{
	_none_				,
	unit				,
	spirit_N			,
	spirit_R			,
	spirit_HR			,
	spirit_SR			,
	spirit_SP			,
	stone				,
	coin				,
	gacha_ticket		,
	map					,
	rare_map			,
	power_item			,
	potion				,
	/// <summary>
	/// The pinned values gacha_point = 14, orb = 16, power_booster = 20 and no_hazure_point_orb =
	/// 23 match what counting from _none_ = 0 gives anyway. Adding a name before one of them would
	/// put two names on one number.
	/// </summary>
	gacha_point = 14	,
	soul_chip			,
	orb = 16				,
	holy_water          ,
	smoke_ball          ,
	pitfall             ,
	power_booster = 20	,
	vigor_ball          ,
	sc_full_ball        ,
	no_hazure_point_orb = 23,
	cc_material			,
}

public enum ItemTarget{
	_none_ = 0			,
	floor	            ,
	soul_crystal	    ,
	friends_doll        ,
	without,
}

public enum LimitType{
	_none_				,
	player_name			,
	max_exp             ,
	stone               ,
	coin                ,
	stamina             ,
	mail                ,
	max_mail            ,
	max_dollbox         ,
	doll_cost_max       ,
}

//配置パターン
public enum PlacePattern {
	_none_				= 0 ,
	Normal = 1 ,
	Horizontal  = 2,
	Virtical    = 3,
	Box         = 4,



	N = Normal ,
	H = Horizontal  ,
	V = Virtical    ,
	B = Box ,
}

public enum PlaceType {
	_none_               = 0 ,
	ground      = 1 ,          // 地表
	sky         = 2 ,          // 空中
	all         = 3 ,          // 全域
}

public enum PowerItemType {
	_none_				=0 ,
	item1               = 1 ,
	item2               = 2 ,
	item3               = 3 ,
	item4               = 4 ,
}

//召喚位置
public enum PutPosition {
	_none_ = 0 ,
	forward = 1,
	backward,
}

public enum RarityKind {
	_none_ = 0,
	/// <summary>
	/// Each rarity has a short and a long name on the same number, from 1 to 7. Max follows Legend
	/// = 7, so it is 8.
	/// </summary>
	N = 1,
	Normal = 1,
	HN = 2,
	H_Normal = 2,
	R = 3,
	Rare = 3,
	HR = 4,
	H_Rare = 4,
	SR = 5,
	S_Rare = 5,
	SSR = 6,
	SS_Rare = 6,
	L = 7,
	Legend = 7,
	Max
}


public enum SkillAttributeTarget  {
	_none_ = 0 ,
	/// <summary>
	/// Fire through Darkness take the same numbers, 1 to 5, as in CharaAttributeKind, so a cast
	/// between the two enums keeps the element.
	/// </summary>
	Fire = 1 ,
	Water ,
	Wood ,
	Light ,
	Darkness ,
	Self_One ,
}

public enum SkillTarget {
	all        =0 ,//全体
	self_one   =1 ,//自身1体
	self_friends = 2 ,//自分以外の
	friends    =3 ,//加速対象の味方
	advance_enemy = 4 ,//進軍中の敵
	enemys     =5 ,//敵対象
}

public enum SkillType {
	_none_			=0 ,
	Attack			=1 ,
	Defense			=2 ,
	Recovery		=3 ,
	Disability		=4 ,
	Support			=5 ,
	CostGet			=6 ,
	CoinAdvent		=7 ,
	landing			=8 ,
	Damage			=9 ,
}

//==========================================
// ステージ接続タイプ
public enum StageConnectionKind {
	none               = 0 ,// 接続なし
	straight_load      = 1 ,// ストレート　直接遷移
	plural_select      = 2 ,// 複数選択の一つから遷移する
}

public enum StageSheetId {

	/// <summary>
	/// No member is 0, so default(StageSheetId) has no name. The ids leave gaps: daily events are
	/// 10 to 16, week_event is 20, multi is 30 and tutorial is 99.
	/// </summary>
	beginner			= 1 ,
	intermediate		= 2 ,
	advanced			= 3 ,
	daily_event_1       = 10 ,
	daily_event_2       = 11 ,
	daily_event_3       = 12 ,
	daily_event_4       = 13 ,
	daily_event_5       = 14 ,
	daily_event_6       = 15 ,
	daily_event_7       = 16 ,
	week_event          = 20 ,
	multi				= 30 ,//マルチ
	tutorial            = 99 ,
}

//進軍条件の種類

public enum StageSortieLimitKind{
	none				= 0,
	doll_type			= 1,
	put_position		= 2,
	rarity_and_over		= 3,
	rarity_and_fewer	= 4,
	cost_and_over		= 5,
	cost_and_fewer		= 6,
	attribute			= 7
}


public enum SuccessType {
	normal = 0 ,
	great  = 1 ,
	super  = 2 ,
}

[System.Flags]
public enum TargetAttribute {
	/// <summary>
	/// Each element is one bit, so fire | wood is 5. These numbers differ from CharaAttributeKind,
	/// where Wood is 3, so converting between the two needs a mapping rather than a cast.
	/// </summary>
	fire = (1 << 0),
	water = (1 << 1),
	wood = (1 << 2),
	light = (1 << 3),
	darkness = (1 << 4),
}

//テロップのグループ
public enum TelopGroup{
	_none_               = 0 ,
	H                        ,
	D                        ,
	S                        ,
	P                        ,
	F                        ,
	M                        ,
	Q                        ,
	E                        ,
	G                        ,
	B                        ,
	O                        ,
	R                        ,
	C                        ,
	Z                        ,

};



public enum AgeAccountType {
	_none_ = 0,
	under16	,
	under20	,
	free ,
}

public enum AttackType {
	_none_ = 0,

	blow			,
	cut				,
	spear			,
	slash			,
	bow				,
	fireball		,
	blazeball	   ,
	magicball	   ,
	spel			,
	gate_complete	,
	blast			,
	gate_summon		,
	psi			   ,
	harite		   ,
	shock		   ,
	thunderbolt	   ,
	hail		   ,
	icicle          ,
	poison_breath   ,
	wield           ,
	all_magic       ,

	/// <summary>
	/// These are aliases: Normal equals blow (1), Arrow equals bow (5) and FireBall equals fireball
	/// (6).
	/// </summary>
	Normal = blow ,
	FireBall = fireball ,
	Arrow = bow ,
}

public enum BattleStatusIconKind {
	_none_ =  0 ,
	/// <summary>
	/// The five up kinds are 1 to 5, and the down kinds are 6 to 10 in the same order. A down kind
	/// is its up kind plus 5, and paralysis is 11.
	/// </summary>
	attack_up ,
	defence_up ,
	magic_defence_up ,
	range_up ,
	attack_speed_up ,
	attack_down   ,
	defence_down   ,
	magic_defence_down   ,
	range_down   ,
	attack_speed_down  ,

	paralysis ,

};

        
public enum AttackMeans {
	_none_ = 0 ,
	ProximityPhysicsAttack ,
	FarPhysicsAttack ,
	FarMagicAttack ,
	FarMagicAttackSlow ,
	HpRecovery ,
	Support ,
	GateComplete ,
	Blast ,
	GateSummon ,
	PsiAttack ,
	HariteAttack ,
	JumpAttack ,
	ThunderboltAttack ,
	HailAttack ,
	IcicleAttack ,
	PoisonBreathAttack ,
	WieldAttack,

	Range1TongueAttack ,
	Range2TongueAttack ,
};

public static class Constant {
	public const int DeckUnitLength = 8 ;
	public const int SubboxUnitLength = 20 ;
	/// <summary>
	/// The text equals the name of EncountGroupTypes.initial, which is what that member's
	/// ToString() returns.
	/// </summary>
	public const string EnemyInitialWave = "initial" ;
}

}
