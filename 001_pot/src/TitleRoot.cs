/*
 * Runs a title scene as a phase machine inside the scene base's update. The logo plays first, then
 * the title with its music. When the title ends, the scene fades to the home screen. The loading
 * hooks do nothing and report success.
 */
using System.Security.Cryptography;
using UnityEngine;
using Calrivio.peripheral;

public class TitleRoot : SceneBase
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
		// Each phase starts the next part once the current one reports that it has ended. Each
		// start call runs once, because the phase moves on right away.
		switch (titlePhase)
		{
		case TitlePhase.start:
			logo.start();
			titlePhase = TitlePhase.logo;
			break;
		case TitlePhase.logo:
			if (logo.isEnd)
			{
				title.start();
				titlePhase = TitlePhase.title;
				root.BGM("01_Title");
			}
			break;
		case TitlePhase.title:
			if (title.isEnd)
			{
				fadeToEnd("ui_home");
				titlePhase = TitlePhase.end;
			}
			break;
		case TitlePhase.end:
			// From end on, onUpdate returns false instead of true.
			return false;
		}
		return true;
	}

}
