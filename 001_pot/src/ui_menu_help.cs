using UnityEngine;
using pot;

/// <summary>
/// Ui_menu_help.
/// </summary>
public class ui_menu_help : ui_webviewTest
{
	/// <summary>
	/// The address is held here; nothing in this class reads it.
	/// </summary>
	public static string HELP_URL = "http://pot-dev.example/web/menu/help";
	
	[SerializeField]
	private ui_menu_buttonSelect buttonSelect;

	[SerializeField]
	private Scrollbar scrollbar;
	
	/// <summary>
	/// 初期化メソッド
	/// </summary>
	/// <returns><c>true</c>, if init was oned, <c>false</c> otherwise.</returns>
	protected override bool onInit()
	{
		return base.onInit();
	}
	
	/// <summary>
	/// Frame Update.
	/// </summary>
	protected override bool onUpdate()
	{
		return base.onUpdate();
	}
	
	/// <summary>
	/// Buttons the select on taped.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="status">Status.</param>
	public void buttonSelect_onTaped(Control sender, int id, int status)
	{
	}
}
