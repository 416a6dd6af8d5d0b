using UnityEngine;
using pot;


/// <summary>
/// Ui_oppose_attack.
/// </summary>
public class ui_oppose_attack : ui_template
{
	/// <summary>
	/// 初期化メソッド
	/// </summary>
	/// <returns><c>true</c>, if onStart was oned, <c>false</c> otherwise.</returns>
	protected override bool onStart()
	{
		// The handler is added before onStart so that the ids given out there are in place when
		// taps arrive.
		buttonSelect.onTapedEvent += this.buttonSelect_onTaped;
		buttonSelect.onStart();
		
		return base.onStart();
	}
	
	/// <summary>
	/// Ons the init.
	/// </summary>
	/// <returns><c>true</c>, if init was oned, <c>false</c> otherwise.</returns>
	protected override bool onInit()
	{
		root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Event).Sentence;

		return base.onInit();
	}
	
	/// <summary>
	/// Frame Update.
	/// </summary>
	protected override bool onUpdate()
	{
		if (root.telopBar.LoopChange) {
			root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Event).Sentence;
		}
		
		return base.onUpdate();
	}
	
	/// <summary>
	/// Buttons the select on taped.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="status">Status.</param>
	private void buttonSelect_onTaped(Control sender, int id, int status)
	{
		switch(id)
		{
		case 0:
			this.fadeToEnd("ui_attack_map");
			break;
		
		// Id 1 and any id not listed do nothing.
		case 1:
			break;
		}
	}
	/// <summary>
	/// m_buttonSelect.
	/// </summary>
	[SerializeField]
	private ui_menu_buttonSelect buttonSelect;
}
