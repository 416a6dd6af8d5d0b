/*
 * The doll management top menu holds party, enhance, class change, sale, box and multiplayer party
 * entries. The multiplayer party button is grayed when multiplay is disabled for the user.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopMenuPuppet : TopMenuScene
{
	[SerializeField]
	private Control multi_party;
	
	private Dictionary< int, string > m_scenelist = new Dictionary< int, string >()
	{
		{ 1,	"ui_dollmenu_party"			},
		{ 2,	"ui_dollmenu_enhance"		},
		{ 3,	"ui_dollmenu_classchange"	},
		{ 4,	"ui_dollmenu_sale"			},
		{ 5,	"ui_dollbox"				},
		{ 6,	"ui_dollmenu_multiparty" 	},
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
			// During the tutorial a tap navigates only in two cases: the party entry when
			// TutorialSubStep is 11, and the enhance entry when it is 108. Every other tap does
			// nothing.
			if( scenelist.ContainsKey( id ) )
			{
				string[] options;
				string name = splitOption( scenelist[ id ], out options );
				if( name == "ui_dollmenu_party" && pot.UsrData.LocalSettings.TutorialSubStep == 11)
				{
					ui_root.instance.isTutorialTap = true;
		           	base.onTaped( sender, id, status );
				}
				else if( name == "ui_dollmenu_enhance" && pot.UsrData.LocalSettings.TutorialSubStep == 108)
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
