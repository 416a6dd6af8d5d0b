/*
 * Runs a unit-box screen in two phases. The first card tap grays the base chara and switches to
 * material selection. Later taps toggle up to five material cards and renumber them. The material
 * button needs at least one material; it resets the phase and calls the virtual compose_onTaped,
 * which fades to ui_dollmenu_enhance by default. onLoad queues card resources for box 0, and
 * onLoading holds the screen until they finish. A long press opens the status view, which hides
 * this UI until its end event restores it.
 */
using UnityEngine;
using pot;
using System.Collections.Generic;

public class ui_dollmenu_UnitSelect : ui_template
{
	[SerializeField] private ui_material_select					uiMaterialSelect;
	[SerializeField] protected ui_dollstatus_coll				dollStatusColl;
	
	[SerializeField] private GameObject                         uiTemplate;
	
	private List<unitBoxCard> materiaCard				       = new List<unitBoxCard>();
	
	enum UIPhase {
		_none,
		baseCharaSelect,
		materialSelect,
		end
	}
	/// <summary>
	/// Starts at base selection; taps in _none or end are ignored.
	/// </summary>
	UIPhase												       ui_phase = UIPhase.baseCharaSelect;

	protected override bool onInit()
	{
		uiMaterialSelect.setUnitBoxEvent( card_selectTaped, 6 );
		uiMaterialSelect.setTapedEvent( material_onTaped );
		uiMaterialSelect.unitBox.onPressedCardEvent =UnitCard_onPressed;
		dollStatusColl.onEndEvent		 = backButton_onTaped;
		dollStatusColl.onStatusShowEvent = Hidden;
		
		return base.onInit();
	}
	
	protected override bool onLoad(){
		System.Collections.Generic.List<pot.UsrUnitData> data = pot.UsrData.GetUnitBox(0);
		foreach( pot.UsrUnitData d in data ){
			//カードのロード
			RuntimeData.requestLoadCard(d.MstUnitData, null);
		}
		StartCoroutine(RuntimeData.loadResource());
		return true;
	}
	
	protected override bool onLoading(){
		return !RuntimeData.isLoading;
	}

	protected override bool onUpdate()
	{
		dollStatusColl.doUpdate();
		
		return base.onUpdate();
	}
	
	public void card_selectTaped( long idCard, unitBoxCard objCard )
	{
		switch( ui_phase ){
		case UIPhase._none:
			break;
		case UIPhase.baseCharaSelect:
			baseChara_card_onSelected( idCard, objCard );
			break;
		case UIPhase.materialSelect:
			material_card_onSelected( idCard, objCard );
			break;
		case UIPhase.end:
			break;
		}
	}
	
	public void baseChara_card_onSelected(long idCard, unitBoxCard objCard)
	{
		Debug.Log("強化する・進化させるキャラを選択");
		objCard.Grayed = true;
		ui_phase = UIPhase.materialSelect;
	}
	
	public void material_card_onSelected(long idCard, unitBoxCard objCard)
	{
		Debug.Log("素材キャラを選択");
		
		// Tapping a chosen card removes it and renumbers the rest from 0; e.g. removing the second
		// of three leaves the first at 0 and the third at 1.
		if( objCard.isSelect == true ){
			// 選択済みだから削除
			materiaCard.Remove(objCard);
			objCard.SelectNumberHidden();
			int cnt = 0;
			foreach(unitBoxCard materia in materiaCard ) {
				materia.SelectNumberShow(cnt);
				cnt++;
			}
		}else{
			// New cards are added only while fewer than five are chosen; a sixth tap does nothing.
			if( materiaCard.Count < 5 ){
				materiaCard.Add(objCard);
				int cnt = 0;
				foreach(unitBoxCard materia in materiaCard ) {
					materia.SelectNumberShow(cnt);
					cnt++;
				}
			}
		}
	}
	
	public void material_onTaped(Control sender, int id, int status)
	{
		// Returns the phase to base selection before compose_onTaped runs.
		if( materiaCard.Count < 1 ) {
			return;
		}
		ui_phase = UIPhase.baseCharaSelect;
		
		compose_onTaped( sender, id, status );
	}
	/// <summary>
	/// Subclasses may override this; the base version fades to ui_dollmenu_enhance.
	/// </summary>
	public virtual void compose_onTaped( Control sender, int id, int status ) {
		//強化台に移動
		fadeToEnd("ui_dollmenu_enhance");
	}
	
	public void UnitCard_onPressed(long idCard, unitBoxCard objCard)
	{
		dollStatusColl.setUnitBoxCard(idCard, objCard);
	}
	
	private void backButton_onTaped(Control sender, int id, int status){
		// Undoes Hidden and restores the common buttons when the status view ends.
		base.gameObject.SetActive( true );
		uiTemplate.SetActive( true );
		this.commonButtons.showState();
	}
	
	private void Hidden(){
		base.gameObject.SetActive( false );
		uiTemplate.SetActive( false );
	}
}
