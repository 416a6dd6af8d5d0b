/*
 * Runs the title screen. onInit shows the version text, requests a banner ad and starts the title
 * music. onUpdate then plays the title and chooses where to go when it ends: tutorial players at
 * step 0 see an agreement dialog, other tutorial players resume at their stored step, and everyone
 * else goes home. A banner request that found no ad is retried after a one second wait, counted
 * down in onUpdate.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using Calrivio.peripheral;

public class ui_title : SceneBase
{
	[SerializeField]
	Title		title;

	[SerializeField]
	TextMesh	versionText;

	[SerializeField]
	GameObject	agrementDlgPrefab;

	CommonDialog		dlg = null;

	float	noah_delay;

	public enum TitlePhase
	{
		start,
		title,
		agrement,
		end
	}
	TitlePhase titlePhase;

	bool	noah_show;

	/// <summary>
	/// 起動直後
	/// </summary>
	protected override bool onStart()
	{
		return true;
	}

	/// <summary>
	/// リソース読み込み
	/// </summary>
	protected override bool onLoad()
	{
		return true;
	}

	/// <summary>
	/// 読み込み待ち
	/// </summary>
	protected override bool onLoading()
	{
		return true;
	}

	/// <summary>
	/// 読み込み後
	/// </summary>
	protected override bool onInit()
	{
		root.disableAll();
		fader.fadeIn();

		if( versionText != null ){
			// The data version is split into three groups of three digits, so 1002003 shows as
			// dat.1.2.3.
			versionText.text = string.Format( "ver.{0}\ndat.{1}.{2}.{3}",
			                                  pot.Env.BundleVersionString,
			                                  pot.MstData.LibraryAsset.Version/1000000,
			                                  (pot.MstData.LibraryAsset.Version/1000)%1000,
			                                  (pot.MstData.LibraryAsset.Version)%1000
			                                 );
		}
		noah_show = false;
		noah_delay= 0f;
		NoahHandler.BannerViewShow( noahBannerResult );

		root.BGM("01_Title");

		return true;
	}

	/// <summary>
	/// Callback for banner requests. Only the no-ad result schedules a retry.
	/// </summary>
	private void noahBannerResult(NoahUnity.Noah.ResultState bannerResult)
	{
		switch (bannerResult)
		{
		case NoahUnity.Noah.ResultState.BANNER_HIDE:		// バナーを非表示にした
			noah_show = false;
			break;
		case NoahUnity.Noah.ResultState.BANNER_NO_AD:		// バナーで広告が取得に失敗した
			noah_delay = 1.0f;
			noah_show = false;
			break;
		case NoahUnity.Noah.ResultState.BANNER_SHOW:		// バナーを表示した
			noah_show = true;
			break;
		case NoahUnity.Noah.ResultState.BANNER_CLOSE:		// バナーを閉じた
			break;
		case NoahUnity.Noah.ResultState.BANNER_SHOW_FAIL:	// バナーの表示に失敗した
			break;
		case NoahUnity.Noah.ResultState.BANNER_REQUEST:		// バナーを要求した
			break;
		}
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	protected override bool onUpdate()
	{
		if( ! noah_show ){
			// The retry wait counts down only while no banner is showing. The request repeats once
			// the wait drops below zero.
			if( noah_delay > 0 ){
				noah_delay -= Time.deltaTime;
				if( noah_delay < 0 ){
					noah_delay = 0;
					NoahHandler.BannerViewShow( noahBannerResult );
				}
			}
		}

		switch (titlePhase)
		{
		case TitlePhase.start:
			title.start();
			titlePhase = TitlePhase.title;
			// A TutorialFirst of 0 calls tutolialStep(8, 0). Otherwise, the player name and the
			// multOpenComment preference are cleared.
			if (pot.UsrData.LocalSettings.TutorialFirst == 0) {
				pot.UsrData.tutolialStep (8, 0);
			} else {
				pot.UsrData.Status.PlayerName = "";
				PlayerPrefs.SetInt ("multOpenComment", 0);
			}
			break;
		case TitlePhase.title:
			if (title.isEnd)
			{
				NoahHandler.BannerViewClose();

				if (pot.UsrData.LocalSettings.isTutorial)
				{
					// Steps 1 to 7 resume the tutorial where it was left and set TutorialStep2 to
					// 1; steps 2 and 5 first build and send a tutorial game on map 99 before
					// loading main, and at the home steps 3, 4 and 6 take the sub-step at which
					// the shortcut bar lets the tutorial's next entry through. Any other step
					// only moves to end without a fade.
					switch(pot.UsrData.LocalSettings.TutorialStep)
					{
					// Step 0 shows the agreement dialog and returns early, so the phase becomes
					// agrement rather than end.
					case 0:
						dlg = CommonDialog.show( agrementDlgPrefab );
						titlePhase = TitlePhase.agrement;
						return true;
					case 1:
						pot.UsrData.LocalSettings.TutorialStep2 = 1;
						fadeToEnd ("ui_quest");
						break;
					case 2:
						pot.UsrData.LocalSettings.TutorialStep2 = 1;
						pot.UsrData.createTutorialGame (pot.MstData.CreateReferenceMapId (99, 1, 1), 99, 9901);
						pot.UsrData.gameRequestSend (null, null);
						fadeToEnd ("main");
						break;
					case 3:
						pot.UsrData.LocalSettings.TutorialStep2 = 1;
						pot.UsrData.LocalSettings.TutorialSubStep = 8;
						fadeToEnd ("ui_home");
						break;
					case 4:
						pot.UsrData.LocalSettings.TutorialStep2 = 1;
						pot.UsrData.LocalSettings.TutorialSubStep = 7;
						fadeToEnd ("ui_home");
						break;
					case 5:
						pot.UsrData.LocalSettings.TutorialStep2 = 1;
						pot.UsrData.createTutorialGame (pot.MstData.CreateReferenceMapId (99, 2, 1), 99, 9902);
						pot.UsrData.gameRequestSend (null, null);
						fadeToEnd ("main");
						break;
					case 6:
						pot.UsrData.LocalSettings.TutorialStep2 = 1;
						pot.UsrData.LocalSettings.TutorialSubStep = 6;
						fadeToEnd ("ui_home");
						break;
					case 7:
						pot.UsrData.LocalSettings.TutorialStep2 = 1;
						fadeToEnd ("ui_home");
						break;
					}
				}
				else
				{
					fadeToEnd("ui_home");
				}
				titlePhase = TitlePhase.end;
			}
			break;
		case TitlePhase.agrement:
			// Waits for the dialog to finish. Yes starts tutorial step 1 and goes to the quest
			// screen. Any other answer returns to the title phase, which checks the title's end
			// again.
			if( dlg != null && dlg.isEnd ){
				CommonDialog.eResult result = dlg.result;

				switch( result ){
				case CommonDialog.eResult.yes:
					pot.UsrData.tutolialStep(1, 1);
					pot.UsrData.LocalSettings.TutorialStep2 = 1;
					fadeToEnd("ui_quest");
					break;
				default:
					titlePhase = TitlePhase.title;
					break;
				}
				// The dialog is destroyed after its result is read, whatever the answer.
				dlg.destroy();
			}
			break;
		case TitlePhase.end:
			// From end on, onUpdate returns false.
			return false;
		}
		return true;
	}

}
