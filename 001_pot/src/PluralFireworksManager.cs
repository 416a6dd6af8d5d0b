/*
 * Launches a group of fireworks by spawning one to three FireworksManager instances, chosen by
 * PluralFireworksKind. The instances are parented under fireworks_parent and kept in
 * fireworks_list. Updates come from outside: the first doUpdate call only moves the phase from
 * init to main, and each later call forwards doUpdate to every live instance. Starting again
 * destroys the previous instances first, and endFireworks asks each instance to run its own
 * ending.
 */
using UnityEngine;
using System.Collections.Generic;

// 複数の打ち上げ花火管理クラス
public class PluralFireworksManager : MonoBehaviour {
	// 同時発射数
	public enum PluralFireworksKind
	{
		none = 0,
		small			,		// 小
		medium		 		,		// 中
		large		 		,		// 大
		normal			,		// 小 → 中 → 大
		flourishing		,		// 一斉に打ち上げ
	}

	public enum ePhase
	{
		none = 0,
		init = 1,
		main = 2,
	}
	
	// 発火点
	[SerializeField]
	private Transform fireworks_parent;
	
	// 実態となるオブジェクト
	[SerializeField]
	private GameObject fireworksManagerPrefab;
	
	// 花火数
	private PluralFireworksKind _plural_fireworks_kind;
	
	// 処理内容
	private ePhase _phase;
	/// <summary>
	/// The setter only stores the value; its switch has no work for either case.
	/// </summary>
	public ePhase Phase {
		set {
			_phase = value;
			switch (_phase) {
			case ePhase.init:
				break;
			case ePhase.main:
				break;
			}
		}
		get {
			return _phase;
		}
	}
	
	// 打ち上げ花火の情報
	private List<FireworksManager> fireworks_list = new List<FireworksManager>();
	
	// static の祭りで花火を増やす
	public static PluralFireworksManager show(GameObject prefab, PluralFireworksKind kind)
	{
		// The prefab must carry a PluralFireworksManager. Init runs at once, so the fireworks are
		// spawned in the same frame as the object.
		GameObject go = (GameObject)GameObject.Instantiate(prefab);
		PluralFireworksManager man = go.GetComponent<PluralFireworksManager>();
		man.Init(kind);
		return man;
	}
	
	// 初期化処理
	public void Init(PluralFireworksKind kind)
	{
		// Fireworks are spawned before the phase becomes init. The first doUpdate therefore only
		// switches to main, and the instances start receiving updates from the second call.
		startFireworks(kind);
		Phase = ePhase.init;
	}
	
	//　打ち上げ開始
	public void startFireworks(PluralFireworksKind kind)
	{
		_plural_fireworks_kind = kind;
		// Earlier instances are destroyed and the list is emptied, so repeated starts never pile
		// up.
		EffectObjClear();
		
		// none spawns nothing but still clears earlier fireworks. small, medium and large each
		// spawn one instance, while normal and flourishing each spawn three with different numeric
		// arguments.
		switch (kind) {
		case PluralFireworksKind.none:
			break;
		case PluralFireworksKind.small:
			fireworks_list.Add(FireworksManager.show(fireworksManagerPrefab, FireworksManager.FireworksKind.small, 30, 120, 100));
			break;
		case PluralFireworksKind.medium:
			fireworks_list.Add(FireworksManager.show(fireworksManagerPrefab, FireworksManager.FireworksKind.medium, 30, 120, 100));
			break;
		case PluralFireworksKind.large:
			fireworks_list.Add(FireworksManager.show(fireworksManagerPrefab, FireworksManager.FireworksKind.large, 30, 120, 100));
			break;
		case PluralFireworksKind.normal:
			fireworks_list.Add(FireworksManager.show(fireworksManagerPrefab, FireworksManager.FireworksKind.small,  30, 100, 100));
			fireworks_list.Add(FireworksManager.show(fireworksManagerPrefab, FireworksManager.FireworksKind.medium, 40, 120,  60));
			fireworks_list.Add(FireworksManager.show(fireworksManagerPrefab, FireworksManager.FireworksKind.large,  60, 180,  80));
			break;
		case PluralFireworksKind.flourishing:
			fireworks_list.Add(FireworksManager.show(fireworksManagerPrefab, FireworksManager.FireworksKind.small,  30,  90, 100));
			fireworks_list.Add(FireworksManager.show(fireworksManagerPrefab, FireworksManager.FireworksKind.medium, 40, 120,  75));
			fireworks_list.Add(FireworksManager.show(fireworksManagerPrefab, FireworksManager.FireworksKind.large,  50, 150,  50));
			break;
		}
		NodeChange();
	}
	
	// 打ち上げ終了
	// ※自分の終了処理を呼び出して終了させる
	public void endFireworks()
	{
		// Entries whose objects were destroyed compare equal to null under Unity's object equality
		// and are skipped.
		if(null == fireworks_list){
			return;
		}
		foreach(FireworksManager fm in fireworks_list){
			if (fm == null) {
				continue;
			}
			fm.endFireworks();
		}
	}
	
	// 作成された花火オブジェクトのノード変更（切り替え）
	private void NodeChange()
	{
		if(null == fireworks_list){
			return;
		}
		foreach(FireworksManager fm in fireworks_list){
			if (fm == null) {
				continue;
			}
			// After reparenting, every child is moved to the parent's layer so the whole firework
			// renders with the parent.
			fm.transform.parent = fireworks_parent;
			// 切り替えるノードのレイヤーに下位ノードを統一
			GameObjectCommon.ChildLayerUnifyAll(fm.gameObject, fireworks_parent.gameObject.layer);
		}
	}
	
	// オブジェクトクリア
	public void EffectObjClear()
	{
		if(null == fireworks_list){
			return;
		}
		foreach(FireworksManager fm in fireworks_list){
			if (fm == null) {
				continue;
			}
			// Destroy takes effect at the end of the frame, but the list is cleared right away, so
			// no stale entry is updated afterwards.
			Destroy(fm.gameObject);
		}
		fireworks_list.Clear();
	}
	
	// 打ち上げ実行メソッド
	public void doUpdate()
	{
		switch (Phase) {
		case ePhase.init:
			Phase = ePhase.main;
			break;
		case ePhase.main:
			UpdateMain();
			break;
		}
	}
	
	//　打ち上げ花火のメイン処理
	private void UpdateMain()
	{
		foreach(FireworksManager fm in fireworks_list){
			if (fm == null) {
				continue;
			}
			fm.doUpdate();
		}
	}
}
