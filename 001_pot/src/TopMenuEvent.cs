/*
 * The event top menu links to the weekly and daily event selection screens. Before the base setup
 * runs, onAwake shows the in-session marker for ranking or daily events when the stage management
 * data reports a nonzero current sheet id for it.
 */
using UnityEngine;

using System.Collections.Generic;

public class TopMenuEvent : TopMenuScene
{
	[SerializeField]
	private GameObject inSessionRanking;
	
	[SerializeField]
	private GameObject inSessionDaily;
	
	private Dictionary< int, string > m_scenelist = new Dictionary< int, string >()
	{
		{ 2,	"ui_event_week_select"	},
		{ 3,	"ui_event_dialy_select"	},
	};
	
	protected override Dictionary< int, string > scenelist
	{
		get			{
			return m_scenelist;
		}
	}
	
	protected override void onAwake()	
	{
		if( pot.MstData.LibraryStageManagementData.nowRankingSheetID != 0)
		{
			inSessionRanking.SetActive(true);
		}
		if( pot.MstData.LibraryStageManagementData.nowDaylySheetID != 0)
		{
			inSessionDaily.SetActive(true);
		}
		
		base.onAwake();
	}
}
