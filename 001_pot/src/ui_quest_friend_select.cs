/*
 * Lets the player pick a helper friend before a quest and go on to party selection. The list comes
 * from a gameHelper request, or from pot.UsrData.FriendCanditate when an id was preset through
 * SetFriendId. onLoad queues a card for every listed friend, and onInit builds the list, wires
 * taps and preselects the preset friend. Tapping a row shows that unit in unit_detail and reveals
 * the OK button, which fades to ui_quest_party_select. In the tutorial, a built-in helper heads
 * the list, and the newtutorial_4_4 overlay is driven through nine phases. Only the row-0 tap at
 * sub-step 6 and the OK tap at sub-step 8 are let through.
 */
using UnityEngine;

public class ui_quest_friend_select : ui_template
{
	[SerializeField]
	quest_friend_select_list friendList;
	[SerializeField]
	ScrollPane scroll_pane;
	[SerializeField]
	UnitDetail unit_detail;

	[SerializeField]
	GameObject ok_button_parent;
	[SerializeField]
	TextButton ok_button;

	/// <summary>
	/// Set on entering step1 and cleared when the OK tap at sub-step 8 ends the tutorial; gates
	/// TutorialUpdate_4.
	/// </summary>
	bool isTutorial_4;
	Tutorial4Phase tutorialStep4;
	/// <summary>
	/// Seconds waited in step2 or step7; Tutorial4_ChangeStep2 and Tutorial4_ChangeStep7 each reset
	/// it.
	/// </summary>
	float tutorial_wait = 0.0f;

	public static newtutorial_4_4 tutorial_scene = null;

	//チュートリアル
	public enum Tutorial4Phase
	{
		/// <summary>
		/// The setter stores (int)value as TutorialSubStep, so step6 and step8 are the sub-steps 6
		/// and 8 that the tap handlers check.
		/// </summary>
		_none = 0,
		step1,
		step2,
		step3,
		step4,
		step5,
		step6,
		step7,
		step8,
		step9,
	};




	/// <summary>
	/// Zero means no preset. In that case onRequest calls gameHelper; otherwise it uses
	/// FriendCanditate, and onInit selects this id and then clears it, so the next visit starts
	/// unset.
	/// </summary>
	private static long tempFriendId = 0;
	public static void SetFriendId( long id )
	{
		tempFriendId = id;
	}

	// フレンド情報の参照用
	pot.UsrLibraryFriendStatus friends;
	/// <summary>
	/// Tutorial-only list: the built-in helper at index 0, followed by the friends the request
	/// returned.
	/// </summary>
	pot.UsrLibraryFriendStatus tutofriend;

	protected override bool onStart()
	{
		if (pot.UsrData.LocalSettings.isTutorial)
		{
			// Clearing the preset forces the gameHelper branch in onRequest, which fills
			// tutofriend, and keeps onInit from preselecting anyone.
			tempFriendId = 0;
			tutofriend = new pot.UsrLibraryFriendStatus();
		}
		return base.onStart();
	}

	protected override bool onRequest()
	{
		if ( tempFriendId == 0 )
		{
			pot.UsrData.gameHelper((status, result, usr_data) =>
			{
				if (pot.UsrData.LocalSettings.isTutorial)
				{
					//おたすけマンの作成
					CharaParameter param = new CharaParameter();
					{
						// Appended first, this helper becomes index 0 with PlayerID 1, the row the
						// tutorial gate in select_onTaped accepts.
						pot.MstUnitData data = pot.MstData.GetUnit (33000400);
						param = new CharaParameter(data, 20);

						pot.UsrUnitData unit_data = new pot.UsrUnitData (param, 20, 0);

						pot.UsrFriendStatus otasuke = new pot.UsrFriendStatus ();
						{
							otasuke.PlayerID = 1;
							otasuke.PlayerName = "オタスケマン";
							otasuke.Unit = unit_data;
							otasuke.LastLogin = root.GetNowTime ();

							tutofriend.append (otasuke);
						}
					}

					// The returned friends follow the helper, so friends.Data[i] sits at
					// tutofriend.Data[i + 1].
					pot.UsrLibraryFriendStatus result_friends = result as pot.UsrLibraryFriendStatus;
					foreach (pot.UsrFriendStatus friend in result_friends.Data)
						tutofriend.append (friend);
				}

				// friends is filled in the tutorial as well, because select_onTaped still reads
				// it.
				friends = result as pot.UsrLibraryFriendStatus;



			}, null);
		}
		else
		{
			friends = pot.UsrData.FriendCanditate;
		}
		
		return base.onRequest();
	}

	protected override bool onRequesting()
	{
		// Holds the request stage until ApiService reports it is no longer busy.
		return !ApiService.isBusy;
	}

	protected override bool onInit()
	{
		root.enableAll();
		this.headerBar.onInit();
		this.commonButtons.show(global::commonButtons.eState.friend_select);
		this.root.telopBar.Text
			= pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Quest).Sentence;
		

		// フレンド情報のリストを初期化
		if (pot.UsrData.LocalSettings.isTutorial)
		{
			// The tutorial list includes the helper row; outside the tutorial only the fetched
			// friends are shown.
			friendList.create (tutofriend);
		}
		else
		{
			friendList.create (friends);
		}

        // フレンド一覧で誰かを選択したときの処理を登録
        friendList.setSelectTapedEvent(new Control.Event(select_onTaped));

        if (!pot.UsrData.LocalSettings.isTutorial)
        {
        	// スクロールパネルのバウンドを更新
        	scroll_pane.updateBounds();
        }


		// 選択されたキャラの情報を表示するパネルを初期化
		if (unit_detail != null)
		{
			unit_detail.FriendInit();
		}

		if (ok_button != null)
		{
			ok_button.onTapedEvent = new Control.Event(okButton_onTaped);
		}

		// ゲームスタートからの遷移であらかじめ指定されているときはそのフレンドを選択する
		if (tempFriendId != 0)
		{
			SelectFriend(tempFriendId);
			tempFriendId = 0;
		}
        if (pot.UsrData.LocalSettings.isTutorial)
        {
        	// In the tutorial, root controls are disabled and only the title remains, with no back
        	// button, before the overlay opens at step1.
        	root.disableAll();
			this.commonButtons.showTitleOnly(global::commonButtons.eState.friend_select);
			root.commonButtons.GetComponent<commonButtons>().backButton.gameObject.SetActive(false);

            TutorialStep4 = Tutorial4Phase.step1;
        }

		return true;
	}

	protected override bool onLoad()
	{
		// Queues one card per friend of whichever list onInit will show, then starts loading;
		// onLoading holds until RuntimeData finishes.
		if (pot.UsrData.LocalSettings.isTutorial)
		{
			foreach (pot.UsrFriendStatus friend in tutofriend.Data)
			{
				RuntimeData.requestLoadCard( friend.Unit.MstUnitData, null );
			}
		}
		else
		{
			foreach (pot.UsrFriendStatus friend in friends.Data)
			{
				RuntimeData.requestLoadCard( friend.Unit.MstUnitData, null );
			}
		}

		this.StartCoroutine( RuntimeData.loadResource() );
		return true;
	}

	protected override bool onLoading() {
		return !RuntimeData.isLoading;
	}

	protected override bool onUpdate()
	{
		//チュートリアルアップデート
		if (isTutorial_4)
		{
			TutorialUpdate_4();
		}

		if (pot.UsrData.LocalSettings.isTutorial)
		{
			// Done every frame, so the back button stays hidden for the whole tutorial.
			this.commonButtons.backButton.gameObject.SetActive(false);
		}

		

		// お知らせがループから切り替わったときには即時に更新
		if (this.root.telopBar.LoopChange)
		{
			this.root.telopBar.Text
				= pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Quest).Sentence;
		}

		return base.onUpdate();
	}

	// 選択されたフレンドをもとにキャラ情報入力の更新を行う
	void SelectFriend( long id )
	{
        // In the tutorial, a selection only goes through once select_onTaped has set
        // isTutorialTap; the flag is consumed here and the overlay advances with StepAdd.
        if (pot.UsrData.LocalSettings.isTutorial)
        {
        	if (root.isTutorialTap)
        	{
        		root.isTutorialTap = false;
				tutorial_scene.StepAdd();
        	}
        	else
        	{
        		return;
        	}
        }

		// An id missing from the list hides the OK button and gives unit_detail null.
		pot.UsrFriendStatus friend = friendList.getFriendStatusId( id );
		pot.UsrUnitData unit_data = null;
		if ( friend != null )
		{
			unit_data = friend.Unit;

			ok_button_parent.SetActive( true );
		}
		else
		{
			ok_button_parent.SetActive( false );
		}
		
		// キャラ情報表示欄に選択されたキャラの情報を表示
		unit_detail.SetUnitData( unit_data );
	}

	// フレンド一覧で選択されたときの処理
	public void select_onTaped(Control sender, int id, int status)
	{
		// In the tutorial, a row-0 tap counts only at tutorial step 4, sub-step 6, where it sets
		// isTutorialTap for SelectFriend. Taps on other rows skip this gate, but SelectFriend
		// drops them unless that flag is already set.
		if (pot.UsrData.LocalSettings.isTutorial && id == 0)
		{
			if (pot.UsrData.LocalSettings.TutorialStep == 4 && pot.UsrData.LocalSettings.TutorialSubStep == 6)
			{
				this.root.isTutorialTap = true;
			}
			else
			{
				return;
			}
		}
        // フレンド一覧からタップされたページに合わせてフレンドパネルを遷移させる
		friendList.SelectTaped(id);

        // 選択したキャラの情報表示

        if (pot.UsrData.LocalSettings.isTutorial && id == 0)
        {
			// Row 0 in the tutorial is the helper, so its PlayerID 1 is read from tutofriend.
			SelectFriend(tutofriend.Data[id].PlayerID);
        }
        else
        {
			SelectFriend(friends.Data[id].PlayerID);
        }

		pot.UsrData.GameRequest.FriendID = friends.Data[id].PlayerID;
	}


	public void okButton_onTaped(Control sender, int id, int status) {
		if ( pot.UsrData.LocalSettings.isTutorial )
		{
			// In the tutorial, the OK tap counts only at sub-step 8: it stops tutorial updates,
			// records TutorialStep2 as 5 and removes the overlay before the normal fade.
			if ( pot.UsrData.LocalSettings.TutorialStep == 4 && pot.UsrData.LocalSettings.TutorialSubStep == 8 )
			{
				isTutorial_4 = false;
				pot.UsrData.LocalSettings.TutorialStep2 = 5;

				tutorial_scene.SelfDestroy();
			}
			else
			{
				return;
			}
		}




		pot.UsrGameRequest.eGameType gameType = pot.UsrData.GameRequest.GameType;

		fadeToEnd("ui_quest_party_select");
	}

	/// <summary>チュートリアル用の処理</summary>
	Tutorial4Phase TutorialStep4
	{
		set
		{
			tutorialStep4 = value;
			switch (tutorialStep4)
			{
				case Tutorial4Phase.step1: // チュートリアル開始
					isTutorial_4 = true;

					// シーン削除前に親オブジェクトをこのシーンに変更
					newtutorial_4_4.ui_quest_friend_select = this;

					this.root.showMenu("newtutorial_4_4");
					break;
				case Tutorial4Phase.step2:
					tutorial_scene.Step2Init();
					break;
				case Tutorial4Phase.step3:
					tutorial_scene.Step3Init();
					break;
				case Tutorial4Phase.step4:
					tutorial_scene.Step4Init();
					break;
				case Tutorial4Phase.step5:
					tutorial_scene.Step5Init();
					break;
				case Tutorial4Phase.step6:
					tutorial_scene.Step6Init();
					break;
				case Tutorial4Phase.step7:
					tutorial_scene.Step7Init();
					break;
				case Tutorial4Phase.step8:
					tutorial_scene.Step8Init();
					break;
				case Tutorial4Phase.step9:
					tutorial_scene.Step9Init();
					break;
			}

			// Written after the per-step work as the enum ordinal, e.g. step6 is stored as 6.
			pot.UsrData.LocalSettings.TutorialSubStep = (int)value;
		}
	}

	/// <summary>チュートリアル用の処理</summary>
	void TutorialUpdate_4()
	{
		// The overlay is stepped before the phase function runs, and only once it has registered
		// itself in tutorial_scene.
		if (tutorialStep4 != Tutorial4Phase._none)
		{
			if (tutorial_scene != null)
			{
				tutorial_scene.doUpdate();
			}
		}

		switch (tutorialStep4)
		{
			// 初期化待ち
			case Tutorial4Phase._none:
				break;
			case Tutorial4Phase.step1:
				Tutorial4_FunctionStep1();
				break;
			case Tutorial4Phase.step2:
				Tutorial4_FunctionStep2();
				break;
			case Tutorial4Phase.step3:
				Tutorial4_FunctionStep3();
				break;
			case Tutorial4Phase.step4:
				Tutorial4_FunctionStep4();
				break;
			case Tutorial4Phase.step5:
				Tutorial4_FunctionStep5();
				break;
			case Tutorial4Phase.step6:
				Tutorial4_FunctionStep6();
				break;
			case Tutorial4Phase.step7:
				Tutorial4_FunctionStep7();
				break;
			case Tutorial4Phase.step8:
				Tutorial4_FunctionStep8();
				break;
			case Tutorial4Phase.step9:
				Tutorial4_FunctionStep9();
				break;
		}
	}

	//各Step毎に必要な情報を記載

	void Tutorial4_FunctionStep1()
	{
		// Calls StepAdd every frame the overlay exists; the phase only moves when a
		// Tutorial4_ChangeStep method is called.
		if (tutorial_scene != null)
		{
			tutorial_scene.StepAdd();
		}
	}

	void Tutorial4_FunctionStep2()
	{
		// A 0.5 s wait: at 60 fps about 30 frames pass before StepAdd, which then repeats each
		// frame until the phase changes.
		if (tutorial_wait < 0.5f)
		{
			tutorial_wait += Time.deltaTime;
		}
		else
		{
			tutorial_scene.StepAdd();
		}
	}

	void Tutorial4_FunctionStep3()
	{
	}

	void Tutorial4_FunctionStep4()
	{
	}

	void Tutorial4_FunctionStep5()
	{
	}

	void Tutorial4_FunctionStep6()
	{
	}

	void Tutorial4_FunctionStep7()
	{
		// Same 0.5 s wait as step2, using the counter that Tutorial4_ChangeStep7 resets.
		if (tutorial_wait < 0.5f)
		{
			tutorial_wait += Time.deltaTime;
		}
		else
		{
			tutorial_scene.StepAdd();
		}
	}

	void Tutorial4_FunctionStep8()
	{
	}

	void Tutorial4_FunctionStep9()
	{
	}

	/// <summary>各場面から濃くfunction作成時は同一関数に飛ばし、変更のみ切り替える</summary>
	public void Tutorial4_FunctionChangeStep(newtutorial_4_4.TutorialPhase step)
	{
		// Maps the overlay's phase enum onto this screen's phases; other values are ignored.
		switch (step)
		{
			case newtutorial_4_4.TutorialPhase.step1:
				Tutorial4_ChangeStep1();
				break;
			case newtutorial_4_4.TutorialPhase.step2:
				Tutorial4_ChangeStep2();
				break;
			case newtutorial_4_4.TutorialPhase.step3:
				Tutorial4_ChangeStep3();
				break;
			case newtutorial_4_4.TutorialPhase.step4:
				Tutorial4_ChangeStep4();
				break;
			case newtutorial_4_4.TutorialPhase.step5:
				Tutorial4_ChangeStep5();
				break;
			case newtutorial_4_4.TutorialPhase.step6:
				Tutorial4_ChangeStep6();
				break;
			case newtutorial_4_4.TutorialPhase.step7:
				Tutorial4_ChangeStep7();
				break;
			case newtutorial_4_4.TutorialPhase.step8:
				Tutorial4_ChangeStep8();
				break;
			case newtutorial_4_4.TutorialPhase.step9:
				Tutorial4_ChangeStep9();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Empty because onInit sets step1 itself.
	/// </summary>
	public void Tutorial4_ChangeStep1()
	{
	}

	public void Tutorial4_ChangeStep2()
	{
		TutorialStep4 = Tutorial4Phase.step2;
		// Reset after the setter so the step2 wait starts from zero.
		tutorial_wait = 0.0f;
	}

	public void Tutorial4_ChangeStep3()
	{
		TutorialStep4 = Tutorial4Phase.step3;
	}

	public void Tutorial4_ChangeStep4()
	{
		TutorialStep4 = Tutorial4Phase.step4;
	}

	public void Tutorial4_ChangeStep5()
	{
		TutorialStep4 = Tutorial4Phase.step5;
	}

	public void Tutorial4_ChangeStep6()
	{
		TutorialStep4 = Tutorial4Phase.step6;
	}

	public void Tutorial4_ChangeStep7()
	{
		TutorialStep4 = Tutorial4Phase.step7;
		// Reset so step7 waits its own full 0.5 s instead of reusing the time left from step2.
		tutorial_wait = 0.0f;
	}

	public void Tutorial4_ChangeStep8()
	{
		TutorialStep4 = Tutorial4Phase.step8;
	}

	public void Tutorial4_ChangeStep9()
	{
		TutorialStep4 = Tutorial4Phase.step9;
	}
}
