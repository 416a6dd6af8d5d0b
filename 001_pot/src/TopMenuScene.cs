/*
 * Base for the top menu screens. Awake registers the instance as ui_root's topMenu and routes the
 * item strip's taps to onTaped. onTaped looks the id up in the subclass's scenelist and dispatches
 * on the entry's prefix: webview:, menu:, tutorial, noah:, or else a plain scene name to fade to.
 * Subclasses hook in through the onAwake, onStart, onUpdate, onStay and onHide virtuals; onStay is
 * reached through __stay, which the item strip calls when it settles.
 */
using UnityEngine;

using System.Collections.Generic;

public class TopMenuScene : MonoBehaviour
{
	[SerializeField]
	protected TopMenuItems items;
	[SerializeField]
	protected Animator bgAnim;
	
	/// <summary>
	/// The base returns null, so any subclass whose taps reach the base onTaped must override this,
	/// or ContainsKey is called on null.
	/// </summary>
	protected virtual Dictionary< int, string > scenelist
	{
		get			{
			return null;
		}
	}
	
	protected ui_root	root;
	
	// Use this for initialization
	void Awake()
	{
		if( ui_root.instance != null )
		{
			root = ui_root.instance;
			ui_root.instance.topMenu = this;
		}
		
		if( items != null )
		{
			items.onTapedEvent = onTaped;
		}
		onAwake();
	}
	
	// Use this for initialization
	void Start()
	{
		onStart();
	}
	
	internal void __stay()
	{
		onStay();
	}
	
	// Update is called once per frame
	void Update()
	{
		onUpdate();
	}
	
	public void SelfDestroy()
	{
		Destroy( this.gameObject );
	}
	
	protected virtual void onTaped( Control sender, int id, int status )
	{
		if( scenelist.ContainsKey( id ) )
		{
			string[] options;
			string name = splitOption( scenelist[ id ], out options );
			// The item strip starts hiding for every listed id, before the entry is dispatched.
			items.hide();
			// Prefixes are matched with IndexOf anywhere in the name, so order matters: webview is
			// tested first, then menu, tutorial and noah.
			if( name.IndexOf( "webview:" ) >= 0 )
			{
				if( options.Length > 1 )
				{
					// For webview:/menu/help#caption, the name is webview:/menu/help and
					// options[1] is the caption. Substring(8) drops the 8-character prefix,
					// leaving /menu/help to append to the base url.
					ui_root.instance.showUrl( pot.Env.wevBaseUrl + name.Substring( 8 ), options[ 1 ] );
				}
				else
				{
					ui_root.instance.showUrl( pot.Env.wevBaseUrl + name.Substring( 8 ), "お知らせ" );
				}
			}
			else if( name.IndexOf( "menu:" ) >= 0 )
			{
				root.showMenu( name.Substring( 5 ) );
			}
            else if( name.IndexOf( "tutorial" ) >= 0)
            {
            	// Restarting the tutorial resets the step counters, sets isTutorial and the quest
            	// flag, then fades to ui_quest.
            	pot.UsrData.tutolialStep( 1, 1);
				pot.UsrData.LocalSettings.TutorialStep2 = 1;
				pot.UsrData.LocalSettings.TutorialFirst = 0;
				pot.UsrData.LocalSettings.isTutorial    = true;
				ui_root.instance.setUiQuestFlag( true );
				ui_root.instance.fadeToEnd( "ui_quest", "ui_home");
            }
			else if( name.IndexOf( "noah:" ) >= 0 )
			{
            	switch( name.Substring( 5 ) )
				{
					case "offer":
						Logger.Log( name );
						NoahUnity.Noah.Instance.Offer( pot.Env.PlayerID.ToString(),NoahUnity.Noah.Orientation.AUTO_ROTATE );
						break;
					
					case "bannerwall":
						Logger.Log( name );
						NoahUnity.Noah.Instance.BannerWall(NoahUnity.Noah.Orientation.AUTO_ROTATE);
						break;
				}
			}
			else
			{
				ui_root.instance.fadeToEnd( name, "ui_home" );
			}
		}
	}

	protected string splitOption( string value, out string[] options )
	{
		// With no # the array holds just the whole value, so options.Length is 1 and webview
		// entries fall back to the default caption.
		string[] opts = value.Split( '#' );
		options = opts;
		return opts[ 0 ];
	}
	
	protected virtual void onAwake()
	{}
	
	protected virtual void onStart()
	{}
	protected virtual void onUpdate()		{}
	protected virtual void onStay()			{}
	protected virtual void onHide()			{}
	
	/// <summary>
	/// Starts the hide animations of the background and items and clears ui_root's topMenu if it
	/// still exists.
	/// </summary>
	internal void hide()
	{
		onHide();
		if( bgAnim != null )
		{
			bgAnim.SetInteger( "state", 3 );
		}
		if( items != null )
		{
			items.hide();
		}
		if( ui_root.instance != null )
		{
			ui_root.instance.topMenu = null;
		}
	}
	
	protected void bgHide()
	{
		if( bgAnim != null )
		{
			bgAnim.gameObject.SetActive( false );
		}
	}
}
