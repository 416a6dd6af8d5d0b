/*
 * Runs the logo scene as a phase machine. The logo plays, and when it ends, the master data's
 * LoadWait flag is cleared and the scene fades to the opening text. The loading hooks do nothing
 * and report success.
 */
using System.Security.Cryptography;
using UnityEngine;
using Calrivio.peripheral;

public class ui_logo : SceneBase
{
	[SerializeField] AudioSource bgm;

	#region LOGO
	public enum TitlePhase
	{
		start,
		logo,
		title,
		end
	}
	[SerializeField]
	Logo logo;
	[SerializeField]
	Title title;
	TitlePhase titlePhase;
	#endregion

	public bool BgmPlay
	{
		set
		{
			if (value)
			{
				bgm.Play();
			}
			else
			{
				bgm.Stop();
			}
		}
	}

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
		return true;
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	protected override bool onUpdate()
	{
		// The title phase has no case here, so only start, logo and end do anything.
		switch (titlePhase)
		{
		case TitlePhase.start:
			logo.start();
			titlePhase = TitlePhase.logo;
			break;
		case TitlePhase.logo:
			if (logo.isEnd)
			{
				pot.MstData.LoadWait = false;
				
				fadeToEnd("ui_opening_text");
				titlePhase = TitlePhase.end;
			}
			break;
		case TitlePhase.end:
			return false;
		}
		return true;
	}

}
