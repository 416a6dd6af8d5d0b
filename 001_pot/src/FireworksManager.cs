/*
 * Spawns firework effects at random times and places once started. show instantiates a prefab and
 * calls Init, which picks the effect ID list for the size kind and a first delay; a caller must
 * then call doUpdate each frame, which moves init to main and then waits a random
 * showFrameMin..showFrameMax frames (divided by 60) before each effect. Each effect goes in front
 * or behind by a percentage roll and is kept in a list so EffectObjClear can destroy them all.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FireworksManager : MonoBehaviour {

	public enum ePhase
	{
		none,
		init,
		main,
	}

	public enum FireworksKind
	{
		none = 0,
		small,
		medium,
		large,
	}

	[SerializeField]
	Transform		fireworks_parent;
	[SerializeField]
	Transform 		front_parent;			//花火の障害物オブジェクトの表示を切り替える

	FireworksKind	_fireworks_kind;
	/// <summary>
	/// Effect IDs are cycled in order for each kind, and an unrecognised kind falls back to the
	/// small list.
	/// </summary>
	private static int[] SmallIdList = new int[] { 41, 42, 43, 44, 45 };
	private static int[] MediumIdList = new int[] { 38, 39, 40 };
	private static int[] LargeIdList = new int[] { 35, 36, 37 };
	int[]	effectIdList;
	float	delay = 0.5f;
	int		showFrameMin = 30;
	int		showFrameMax = 120;
	int		showPriorityRaito = 75;
	float	timer;
	int		id_count;
	float	dep = -0.1f;
	int		fornt_layer_number;
	bool	frontShow;

	ePhase	_phase;

	List<GameObject> effect_obj_list = new List<GameObject>();

	int[] getFireworksList(FireworksKind kind)
	{
		switch (kind)
		{
			case FireworksKind.small:
				return SmallIdList;
			case FireworksKind.medium:
				return MediumIdList;
			case FireworksKind.large:
				return LargeIdList;
			default:
				return SmallIdList;
		}
	}

	int getShowEffectId
	{
		get
		{
			if (effectIdList == null) return 0;
			// An out-of-range counter yields effect ID 0 instead of throwing.
			if (id_count < 0 || effectIdList.Length <= id_count)
			{
				return 0;
			}
			int ret = effectIdList[id_count];
			// Wraps round, so with the three medium IDs the sequence goes 38, 39, 40, 38.
			id_count = (id_count + 1) % effectIdList.Length;
			return ret;
		}
	}

	public ePhase Phase
	{
		get
		{
			return _phase;
		}
		set
		{
			_phase = value;
			switch (_phase)
			{
				case ePhase.none:
					break;
			}
		}
	}

	public static FireworksManager show( GameObject prefab, FireworksKind kind, int showFrameMin, int showFrameMax, int showPriorityRaito) {
		GameObject go = Instantiate(prefab) as GameObject;
		FireworksManager ret = go.GetComponent<FireworksManager>();
		ret.Init(
			kind,
			showFrameMin,
			showFrameMax,
			showPriorityRaito
		);

		return ret;
	}

	public void Init(FireworksKind kind, int showFrameMin, int showFrameMax, int showPriorityRaito)
	{
		this.showFrameMin = showFrameMin;
		this.showFrameMax = showFrameMax;
		this.showPriorityRaito = showPriorityRaito;
		fornt_layer_number = front_parent.gameObject.layer;

		startFireworks(kind);
		// Frames become seconds at 60 per second, so a range of 30..120 frames gives about 0.5..2
		// seconds.
		delay = pot.Env.Random.Next(showFrameMin, showFrameMax) / 60.0f;

		Phase = ePhase.init;
	}

	//花火を開始するとき
	public void startFireworks(FireworksKind kind)
	{
		_fireworks_kind = kind;
		effectIdList = getFireworksList(kind);
		id_count = 0;
		EffectObjClear();
	}

	//花火を終了
	public void endFireworks()
	{
		// With the kind set to none, UpdateMain does nothing; effects already spawned stay until
		// EffectObjClear.
		_fireworks_kind = FireworksKind.none;
	}

	//今まで出した花火エフェクトを破棄
	public void EffectObjClear()
	{
		if (effect_obj_list == null) return;

		foreach (GameObject effect in effect_obj_list)
		{
			if (effect == null) continue;
			GameObject.Destroy(effect);
		}

		effect_obj_list.Clear();
	}

	//花火エフェクトの生成
	public void EffectCreate( Vector3 pos, int effect_id) {
		var effect = EffectManager.createEffect(effect_id, 1, pos, Quaternion.identity, fireworks_parent);
		if (frontShow) GameObjectCommon.ChildLayerUnifyAll(effect, fornt_layer_number);
		else GameObjectCommon.ChildLayerUnifyAll(effect, this.gameObject.layer);

		effect_obj_list.Add(effect);
	}

	//花火エフェクトを出す場所
	public Vector3 FireworksPos() {
		float x = pot.Env.Random.Next(-2800, 2800) / 100f;
		float y = pot.Env.Random.Next(-1500, 1000) / 100f;
		// A roll under showPriorityRaito puts the effect in front at z -30 and sets frontShow,
		// which EffectCreate reads to choose the layer, so FireworksPos must run before
		// EffectCreate, as the left-to-right argument order below ensures.
		if (pot.Env.Random.Next(100) < showPriorityRaito) {
			dep = -30f;
			frontShow = true;
		} else {
			dep = -0.1f;
			frontShow = false;
		}
		
		return new UnityEngine.Vector3(x, y, dep);
	}

	public void doUpdate() {
		switch (Phase) {
		case ePhase.none:
			break;
		case ePhase.init:
			Phase = ePhase.main;
			break;
		case ePhase.main:
			UpdateMain();
			break;
		}
	}

	void UpdateMain() {
		switch (_fireworks_kind) {
		case FireworksKind.none:
			FireworksNone();
			break;
		case FireworksKind.small:
			FireworksSmall();
			break;
		case FireworksKind.medium:
			FireworksMedium();
			break;
		case FireworksKind.large:
			FireworksLarge();
			break;
		}
	}

	void FireworksNone() {

	}

	void FireworksSmall() {
		FireworksUpdate();
	}

	void FireworksMedium() {
		FireworksUpdate();
	}

	void FireworksLarge() {
		FireworksUpdate();
	}

	void FireworksUpdate() {
		// timer counts seconds. When it reaches delay, it resets, draws a new delay and fires one
		// effect, and the firing frame adds no deltaTime.
		if (timer >= delay) {
			timer = 0;
			delay = pot.Env.Random.Next(showFrameMin, showFrameMax) / 60.0f;
			EffectCreate(FireworksPos(), getShowEffectId);
		} else {
			timer += UnityEngine.Time.deltaTime;
		}
	}
}
