using UnityEngine;
using pot;

/// <summary>
/// ui_menu_property.
/// </summary>
public class ui_menu_property : ui_template
{
	/// <summary>
	/// Frame Update.
	/// </summary>
	protected override bool onUpdate()
	{
		return base.onUpdate();
	}
	
	/// <summary>
	/// 初期化メソッド
	/// </summary>
	/// <returns><c>true</c>, if init was oned, <c>false</c> otherwise.</returns>
	protected override bool onInit()
	{
		return base.onInit();
	}
}
