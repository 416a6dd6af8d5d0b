/*
 * The main top menu links to doll list, options, profile, help, model change, lobi, terms, serial
 * code and tutorial entries. Webview entries carry their page caption after the # sign.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopMenuMenu : TopMenuScene
{
	[SerializeField]
	private GameObject debug;
	[SerializeField]
	private ScrollPane scroll;
	[SerializeField]
	private GameObject lobiButton;
	[SerializeField]
	private GameObject serialCodeButton;
	
	private Dictionary< int, string > m_scenelist = new Dictionary< int, string >()
	{
		{ 1,	"ui_menu_dolllist"				},
		{ 2,	"ui_menu_option"				},
		{ 3,	"ui_menu_profile"				},
		{ 4,	"webview:/menu/help#ヘルプ"		},
		{ 5,	"ui_menu_modelchangecode"		},
		{ 6,	"ui_lobi"						},
		{ 7,	"webview:/menu/others#利用規約"	},
		{ 8,	"ui_serialcode"					},
		{ 9,	"tutorial"						},
	};
	
	protected override Dictionary< int, string > scenelist
	{
		get			{
			return m_scenelist;
		}
	}
	
	protected override void onStart()
	{
		// When lobi is inactive, the serial code button moves into the lobi button's slot so no
		// gap is left.
		if( !ui_root.lobiActive )
		{
			serialCodeButton.transform.localPosition = lobiButton.transform.localPosition;
			lobiButton.SetActive( false );
		}
		
		// In review mode the serial code entry is hidden after any repositioning above.
		if( pot.Env.isReviewMode == true )
		{
			serialCodeButton.SetActive(false);
		}
		
		base.onStart();
	}
	
	protected override void onAwake()
	{
		base.onAwake();
    }
	
	protected override void onStay()
	{
		base.onStay();
		// Scroll bounds are recomputed once the menu has settled, after the base stay handling.
		scroll.updateBounds();
	}
}
