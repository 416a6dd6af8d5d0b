using System.Collections.Generic;
using UnityEngine;
using pot;


/// <summary>
/// オプショ.
/// </summary>
public class ui_menu_option : ui_template
{
	/// <summary>
	/// The values must match the order of the buttons in the list and their Ids, since indexes such
	/// as buttons[1] depend on it.
	/// </summary>
	public enum buttonKind{
		bgm_on = 0,
		bgm_off,
		se_on,
		se_off,
		cv_on,
		cv_off,
		push_on,
		push_off,
	}
	
	/// <summary>
	/// ボタン
	/// </summary>
	[SerializeField]
	private List<OptionButton> buttons;
		
	/// <summary>
	/// 終了処理のメソッド
	/// </summary>
	public override void dispose()
	{
		// Local settings are saved only at dispose, not on each tap.
		pot.UsrData.saveLocalSettings();
	}
	
	/// <summary>
	/// インスタンス生成される時のメソッド.
	/// </summary>
	/// <returns><c>true</c>, if init was oned, <c>false</c> otherwise.</returns>
	protected override bool onInit()
	{
		root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Menu).Sentence;

		BGM("09_Select");
		foreach (Control current in buttons)
		{
			current.onTapedEvent += new Control.Event(this.buttonSelect_onTaped);
		}
		foreach (OptionButton button in buttons){
			button.Black = colorCheck(button.Id);
		}

		return base.onInit();
	}
	
	/// <summary>
	/// FrameUpdate.
	/// </summary>
	protected override bool onUpdate()
	{
		if (root.telopBar.LoopChange) {
			root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Menu).Sentence;
		}
		return base.onUpdate();
	}
	
	/// <summary>
	/// Returns true (shown black) unless the setting already matches the button. Example: BGM
	/// volume at 1 leaves bgm_on false and bgm_off true.
	/// </summary>
	private bool colorCheck(int id)
	{
		switch((buttonKind)id)
		{
		  case buttonKind.bgm_on: 
			if (UsrData.LocalSettings.SoundnBgmVolume >= 1.0f)
			{
				return false;
			}
			return true;
		  case buttonKind.bgm_off:
			if(UsrData.LocalSettings.SoundnBgmVolume <= 0)
			{
				return false;
			}
			return true;
		  case buttonKind.se_on:
			if(UsrData.LocalSettings.SoundSeVolume >= 1.0f)
			{
				return false;
			}
			return true;
		  case buttonKind.se_off:
			if(UsrData.LocalSettings.SoundSeVolume <= 0)
			{
				return false;
			}
			return true;
		  case buttonKind.cv_on:
			if(UsrData.LocalSettings.SoundVoiceVolume >= 1.0f)
			{
				return false;
			}
			return true;
		  case buttonKind.cv_off:
			if(UsrData.LocalSettings.SoundVoiceVolume <= 0)
			{
				return false;
			}
			return true;
		  case buttonKind.push_on:
			return true;
		  case buttonKind.push_off:
			return false;
		  default:
			return false;
		}
	}
	/// <summary>
	/// ボタンを押したイベントのメソッド
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="status">Status.</param>
	private void buttonSelect_onTaped(Control sender, int id, int status)
	{	

		switch((buttonKind)id)
		{
		case buttonKind.bgm_on: 	
			//when you select "bgm_on"
			UsrData.LocalSettings.SoundnBgmVolume = 1.0f;
			// A tap marks its partner button black; the tapped button has already cleared its own
			// (OptionButton.onTaped).
			buttons[1].Black = true;
			break;
		case buttonKind.bgm_off: 	
			//when you select "bgm_off"
			UsrData.LocalSettings.SoundnBgmVolume = 0;
			buttons[0].Black = true;
			break;
		case buttonKind.se_on: 		
			//when you select "se_on"
			UsrData.LocalSettings.SoundSeVolume = 1.0f;
			buttons[3].Black = true;
			break;
		case buttonKind.se_off:		
			//when you select "se_off"
			UsrData.LocalSettings.SoundSeVolume = 0;
			buttons[2].Black = true;
			break;
		case buttonKind.cv_on: 		
			//when you select "cv_on"
			UsrData.LocalSettings.SoundVoiceVolume = 1.0f;
			buttons[5].Black = true;
			break;
		case buttonKind.cv_off: 	
			//when you select "cv_off"
			UsrData.LocalSettings.SoundVoiceVolume = 0;
			buttons[4].Black = true;
			break;
		case buttonKind.push_on: 	
			//when you select "push_on"
			buttons[7].Black = true;
			break;
		case buttonKind.push_off: 	
			//when you select "push_off"
			buttons[6].Black = true;
			break;
		default:
			break;
		}
	}
}
