/*
 * The friends top menu only supplies ids for the list, search and approval screens; all tap
 * handling comes from TopMenuScene.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopMenuFriends : TopMenuScene
{
	private Dictionary< int, string > m_scenelist = new Dictionary< int, string >()
	{
		{ 1,	"ui_friends_list"		},
		{ 2,	"ui_friends_search"		},
		{ 3,	"ui_friends_approval"	},
	};
	
	protected override Dictionary< int, string > scenelist
	{
		get			{
			return m_scenelist;
		}
	}
}
