/*
 * Concrete login-bonus scene that takes all its behaviour unchanged from BaseUiLoginBonus.
 */
using System;
using UnityEngine;
using pot;
using Object = UnityEngine.Object;

public class ui_login_bonus_continuity : BaseUiLoginBonus
{
	public ui_login_bonus_continuity()
	{
	}
}
