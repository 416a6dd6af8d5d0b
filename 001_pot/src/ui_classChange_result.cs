/*
 * Runs the class-change result scene. onLoad applies the stored server result, deducts the spent
 * materials locally and requests card and doll resources. onLoading waits until those are loaded.
 * onInit hides the shared bars and shows the old unit in stay. onUpdate then steps through the
 * phases: the card effect runs until it ends, a delayed effect swaps in the new unit, and the doll
 * status screen opens. The Phase setter runs each phase's entry actions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ui_classChange_result : ui_template {
	public enum ePhase
	{	
		none,
		init,
		spin_effect,
		cc_effect,
		color_change,
		fadeout,
		fadestay,
		fadein,
		main,
		end,
	}

	[SerializeField]
	TextButton button;

	ePhase			_phase;

	[SerializeField]
	GameObject classChangeEffectPrefab;
	[SerializeField]
	GameObject classChangeEffectCharaPrefab;

	float effect_timer = 0.0f;
	/// <summary>
	/// Only PhaseCCEffect reads effect_delay, and entering cc_effect sets it to EffectDelay1 (1.1
	/// s).
	/// </summary>
	float effect_delay = 1.5f;
	float EffectDelay1 = 1.1f;

	pot.UsrClassChangeResult serverResultData;
	pot.UsrUnitData before_unit;
	pot.UsrUnitData after_unit ;
	
	/// <summary>
	/// Filled by UnitClassChange and handed to ClassChangeEffect.show for the card sprites.
	/// </summary>
	List<pot.MstClassChangeListData> cc_materials = new List<pot.MstClassChangeListData>();
	ClassChangeEffect class_change_effect;
	ClassChangeEffect_chara before_chara_effect;
	ClassChangeEffect_chara after_chara_effect;
	GameObject cc_effect_obj;




	// ボタンが押されたら呼び出される。
	public void BackEvent(Control c, int id, int status)
	{
		fadeToEnd("ui_dollmenu_classChange","ui_home");
	}

	/// <summary>現在のフェーズ
	/// </summary>
	public ePhase Phase {
		get {
			return _phase;
		}
		// Entry actions run on every assignment, even when the value repeats, because the setter
		// has no equality check.
		set{
			
			_phase = value;
			//各フェーズの最初の処理
			switch(_phase)
			{
				case ePhase.spin_effect:
					// The card effect gets the old unit and the material list. PhaseSpinEfffect
					// polls it until it ends.
					class_change_effect = ClassChangeEffect.show(classChangeEffectPrefab, this.before_unit,cc_materials);
					class_change_effect.transform.parent = this.transform;
				break;
				
				case ePhase.cc_effect:
					effect_delay = EffectDelay1;
					effect_timer = 0.0f;
					// Created here and checked in PhaseColorChange. The phase advances once the
					// reference compares equal to null.
					cc_effect_obj = EffectManager.createEffect(66 ,(int)before_unit.MstUnitData.Zokusei, new Vector3(0,0,-29f), Quaternion.identity, this.transform);
				    cc_effect_obj.transform.parent = this.transform;
					GameObjectCommon.ChildLayerUnifyAll(cc_effect_obj,this.gameObject.layer);
					// The old unit goes black while the timer counts toward the unit swap.
					before_chara_effect.AnimeState = ClassChangeEffect_chara.eStatus.black;
					
				break;

				case ePhase.color_change:
				{
					
				}
				break;

				case ePhase.fadeout:
					// This nested assignment leaves the phase at main, so onUpdate next calls
					// PhaseMain instead of PhaseFadeout. The doll status for the new unit then
					// opens with its back event routed to BackEvent.
					Phase = ePhase.main;
					dollstatus.show(after_unit,true);
					dollstatus.onBackEvent = this.BackEvent;
				break;

				case ePhase.fadestay:
				{
				}
				break;

				case ePhase.fadein:
					fader.fadeIn();
				break;

				case ePhase.main:
				break;
			}
		}
	}

	protected override bool onLoad()
	{
		// This must run first, because the doll requests below read before_unit and after_unit.
		UnitClassChange();

		RuntimeData.requestLoadBundle("card");
		RuntimeData.requestLoadDoll(before_unit.MstUnitData);
		RuntimeData.requestLoadDoll(after_unit.MstUnitData);
		StartCoroutine(RuntimeData.loadResource());

		return	true;
	}

	protected override bool onLoading()
	{
		return	(RuntimeData.isLoading == false);
	}

	protected override bool onInit()
	{
		button.onTapedEvent = this.BackEvent;

        SceneBase.BGM("81_進化");

		root.enableAll();

		headerBar.onInit();

		ui_root.instance.commonButtons.gameObject.SetActive(false);

		headerBar.hide();
		commonButtons.hide();
		shortcutBar.hide();
		telopBar.hide();

		before_chara_effect = ClassChangeEffect_chara.show(classChangeEffectCharaPrefab , before_unit.MstUnitData , ClassChangeEffect_chara.eStatus.stay);
		
		GameObjectCommon.ChildLayerUnifyAll(before_chara_effect.gameObject,this.gameObject.layer);
		

		return	true;
	}

	protected override bool onUpdate()
	{
		
		// none goes to init and then to spin_effect on successive frames before any effect
		// appears.
		switch( Phase ) {
			case ePhase.none:
				Phase	= ePhase.init;
			break;

			case ePhase.init:
				Phase	= ePhase.spin_effect;
			break;

			case ePhase.spin_effect:
				PhaseSpinEfffect();
			break;

			case ePhase.cc_effect:
				PhaseCCEffect();
			break;

			case ePhase.color_change:
				PhaseColorChange();
			break;

			case ePhase.fadeout:
				PhaseFadeout();
			break;

			case ePhase.fadestay:
				PhaseFadestay();
			break;
			
			case ePhase.fadein:
				PhaseFadein();
			break;

			case ePhase.main:
				PhaseMain();
			break;
		}
		
		return	base.onUpdate();
	}

	/// <summary>
	/// Builds both units from the server result. It then gathers a class-change list entry for each
	/// material that the old unit's rarity and attribute require, skipping null or non-positive
	/// amounts. Each required amount is subtracted from the local owned count when the material is
	/// owned. For example, owning 5 of a material that needs 3 leaves 2.
	/// </summary>
	protected void UnitClassChange() {
		serverResultData = pot.UsrData.ClassChangeResult;

		before_unit	= new pot.UsrUnitData(serverResultData.BeforeUnitData);
		after_unit= new pot.UsrUnitData(serverResultData.AfterUnitData);		
       
		//for class_change_effect
		pot.RarityKind unit_rarity = pot.UsrData.ClassChangeResult.BeforeUnitData.MstUnitData.Rarity;//旧ユニットが現状持ってるやつ
		List<pot.MstClassChangeMaterialData> mat_list = pot.MstData.LibraryClassChangeMaterialData.GetAll(unit_rarity,before_unit.MstUnitData.Zokusei);
		
		foreach(pot.MstClassChangeMaterialData mat_data in mat_list){

			if(mat_data == null || mat_data.Amount <=0){
				continue;
			}

			pot.UsrCcMaterialData mate = pot.UsrData.CcMaterial.Get(mat_data.MaterialKind);
			cc_materials.Add( pot.MstData.LibraryClassChangeListData.Get(mat_data.MaterialKind));
			if(mate != null)
			{
				mate.Num -= mat_data.Amount;
			}
		}		
	}

	void PhaseSpinEfffect(){
		if( class_change_effect == null ) {
			return;
		}

		// When the card animation reaches end, it is destroyed and the reference is cleared before
		// the phase moves on.
		if(class_change_effect.isEnd == true){
			class_change_effect.destroy();
			class_change_effect = null;
			Phase = ePhase.cc_effect;
		}
	}

	void PhaseCCEffect(){
		// The timer adds Time.deltaTime each frame until it reaches 1.1 s, about 66 frames at 60
		// fps. The old character is then replaced by the new one starting in black_stay.
		if(effect_timer >= effect_delay)
		{
            if(before_chara_effect != null)
            {
			    before_chara_effect.destroy();
			    before_chara_effect = null;
            }
			after_chara_effect = ClassChangeEffect_chara.show(classChangeEffectCharaPrefab , after_unit.MstUnitData,ClassChangeEffect_chara.eStatus.black_stay);
			after_chara_effect.transform.parent = this.transform;
		    Phase = ePhase.color_change;
		}
		else
		{
			effect_timer += Time.deltaTime;
		}
	}

	void PhaseColorChange(){
		// Moves the new character out of black once. Later frames see black_out and write nothing.
		if(after_chara_effect.AnimeState == ClassChangeEffect_chara.eStatus.black_stay){
			after_chara_effect.AnimeState = ClassChangeEffect_chara.eStatus.black_out;
		}

		if(cc_effect_obj == null){
			UnityEngine.Object.Destroy(cc_effect_obj);
			Phase = ePhase.fadeout;
		}
	}

	void PhaseFadeout() {
		// Waits until the fader reports the screen covered.
		if( fader.isCoverd ) {
			Phase	= ePhase.fadestay;
		}
	}

	void PhaseFadestay() {
		// fadestay lasts exactly one frame before the fade-in starts.
		Phase	= ePhase.fadein;
	}
	
	void PhaseFadein() {
		// The scene returns to main when the fader reports isStay.
		if( fader.isStay ) {
			Phase	= ePhase.main;
		}
	}

	void PhaseMain() {
		
	}
}
