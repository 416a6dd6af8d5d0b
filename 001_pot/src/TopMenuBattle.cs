/*
 * The battle top menu supplies TopMenuScene with its id-to-scene table and grays the multiplayer
 * entry when the user has multiplay disabled.
 */
using UnityEngine;

using System.Collections.Generic;

public class TopMenuBattle : TopMenuScene
{
	[SerializeField]
	private Control multi_party;
	
	/// <summary>
	/// The menu: prefix on id 2 makes the base class open a submenu named ui_topmenu_event instead
	/// of fading to a scene.
	/// </summary>
	private Dictionary< int, string > m_scenelist = new Dictionary< int, string >()
	{
		{ 1,	"ui_quest_difficulty_select"	},
		{ 2,	"menu:ui_topmenu_event"			},
		{ 3,	"ui_multi_top"					},
	};
	
	protected override Dictionary< int, string > scenelist
	{
		get			{
			return m_scenelist;
		}
	}
	
	protected override void onAwake()
	{
		if( !pot.UsrData.MultiEnable )
		{
			multi_party.Grayed = true;
		}
		base.onAwake();
    }
	
	protected override void onTaped( Control sender, int id, int status )
	{
		//------ チュートリアルチャレンジの時移動制限 ------//
    	if( pot.UsrData.LocalSettings.isTutorial)
		{
			// While the tutorial runs, only the quest difficulty entry passes through, after
			// ui_root is flagged with a tutorial tap; any other id is swallowed.
			if( scenelist.ContainsKey( id ) )
			{
				string[] options;
				string name = splitOption( scenelist[ id ], out options );
				if( name == "ui_quest_difficulty_select")
				{
					ui_root.instance.isTutorialTap = true;
		           	base.onTaped( sender, id, status );
				}
			}		
		}
		else
		{
			base.onTaped( sender, id, status );
		}
	}
}
