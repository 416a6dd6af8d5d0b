/*
 * Developer screen for the Lobi service, with a toggle for recording, a name field for sign-up,
 * and buttons that start, stop, post and present captures.
 */
using UnityEngine;

using System.Text;

using pot;


public class develop_lobi : SceneBase {

	[SerializeField]
	private UnityEngine.UI.Toggle toggleEnableLobi;

	[SerializeField]
	private UnityEngine.UI.InputField inputSignupName;

	protected override bool onInit()
	{
		toggleEnableLobi.isOn = LobiService.LobiRecEnabled;

		// The field shows the saved "lobi-account" name, falling back to the player's name when
		// none is stored.
		inputSignupName.text = PlayerPrefs.GetString("lobi-account",pot.UsrData.Status.PlayerName);

		return base.onInit();
	}

	public void Back(){
		fadeToBack();
	}

	public bool EnableLobi{

		get{
		return LobiService.LobiRecEnabled;
		}
		set{
			Debug.Log(string.Format("EnableLobi:{0}",value));
			// Stores the toggle's current state; the incoming value is only logged.
			LobiService.LobiRecEnabled  = toggleEnableLobi.isOn;
		}
	}

	public void ButtonSignUp(){
		PlayerPrefs.SetString("lobi-account",inputSignupName.text);
		LobiService.UpdateUserName(inputSignupName.text);
	}

	public void ButtonSignIn(){
	}

	public void ButtonLobniStartCapture(){
		LobiService.StartCapture("DEVELOP","DEVELOP");
	}

	public void ButtonLobniStopCapture(){
		LobiService.StopCapture();
	}

	public void ButtonLobniPost(){
		LobiService.PostCapture(0,"ストラテジー");
	}

	public void ButtonLobniPlay(){
		LobiService.PresentLobiPlay();
	}
}
