/*
 * The shop top menu lists purchase, box extension, stamina recovery and a noah:offer entry.
 * onStart hides the offer and banner wall objects when NoahHandler.OfferFlag is false.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopMenuShop : TopMenuScene
{
	[SerializeField]
	private GameObject noahOffer;
	
	[SerializeField]
	private GameObject noahBannerWall;
	
	private Dictionary< int, string > m_scenelist = new Dictionary< int, string >()
	{
		{ 1,	"ui_shop_purchase_2"	},
		{ 2,	"ui_box_extension"		},
		{ 3,	"ui_stamina_recovery"	},
		{ 4,	"noah:offer"			},
		{ 5,	""						},
	};
	
	protected override Dictionary< int, string > scenelist
	{
		get			{
			return m_scenelist;
		}
	}
	protected override void onStart()
	{
		if( NoahHandler.OfferFlag == false )
		{
			noahOffer.SetActive(false);
			noahBannerWall.SetActive(false);
		}
		base.onStart();
	}
}
