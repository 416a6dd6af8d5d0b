/*
 * Builds a summon menu button. The GachaID's thousands group picks the label, the payment type
 * picks which cost sprite is shown, and that sprite's text edges are aligned to the cost number's
 * width.
 */
using UnityEngine;

public class SummonButton : MonoBehaviour
{
	[SerializeField]
	TextButton	button;
	
	[SerializeField]
	sprite_summon[]			show_types;
	
	[SerializeField]
	headerNum cost;
	
	[SerializeField]
	Sprite[]			text_types;
	
	public static SummonButton show(GameObject prefab , pot.UsrSummonMenuItem data , Control.Event onTaped)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
        SummonButton parts = obj.GetComponent<SummonButton>();
		
		if(data != null)
		{
			parts.button.onTapedEvent = new Control.Event(onTaped);
			parts.button.Id = data.GachaID;
			
			// GachaID 2005 gives group 2. Group 3 shows the menu name as text, and unknown groups
			// use group 2's sprite.
			switch(data.GachaID/1000)
			{
			 case 1:
				 parts.button.text_image.sprite = parts.text_types[1];
				 break;
			 case 2:
				parts.button.text_image.sprite = parts.text_types[2];
				break;
			 case 3:
				parts.button.Text = data.Name;
				break;
			default:
				parts.button.text_image.sprite = parts.text_types[2];
				break;
			}
			
			//表示種類データセット
			parts.button.Data = data;
			
			//if か　free　チケット　stone　ポイント
			sprite_summon obj_sprite = parts.show_types[ (int)getPointTypes(data) ];
			
			//無料は石の上の画像自体もない
			if(getPointTypes(data) == SummonDialog.PointTypes.free)
			{
				// A free draw hides the cost and overrides the label chosen above with
				// text_types[0].
				parts.cost.gameObject.SetActive(false);
				parts.button.text_image.sprite = parts.text_types[0];
			}
			
			obj_sprite.gameObject.SetActive(true);
			
			int gacha_cost = getGachaValue(data);
			
			// -1 means free or unpriced, and then the cost number keeps its prefab value.
			if(gacha_cost >= 0)
				parts.cost.setValue(gacha_cost);
			
			obj_sprite.TextFront = new Vector3(parts.cost.LeftWidthPos , obj_sprite.TextFront.y , obj_sprite.TextFront.z);
			obj_sprite.TextBackward = new Vector3(parts.cost.RightWidthPos , obj_sprite.TextBackward.y , obj_sprite.TextBackward.z);
		}
		
		return parts;
	}
	
	public static SummonDialog.PointTypes getPointTypes(pot.UsrSummonMenuItem data)
	{
		// The order is free, then ticket when the user holds at least one rare ticket, then stone,
		// then point; with none set the draw counts as free. The result indexes show_types, so it
		// needs four entries in PointTypes order.
		if(data.FreeCount > 0)
			return SummonDialog.PointTypes.free;
		else if(data.Ticket > 0 && pot.UsrData.Status.RaregachaTicket >= 1)
			return SummonDialog.PointTypes.ticket;
		else if(data.Stone > 0)
			return SummonDialog.PointTypes.stone;
		else if(data.GachaPoint > 0)
			return SummonDialog.PointTypes.point;
		
		return SummonDialog.PointTypes.free;
	}
	
	public static int getGachaValue(pot.UsrSummonMenuItem data)
	{
		// Follows getPointTypes' order and returns the matching price, or -1.
		if(data.FreeCount > 0)
			return -1;
		else if(data.Ticket > 0 && pot.UsrData.Status.RaregachaTicket >= 1)
			return data.Ticket;
		else if(data.Stone > 0)
			return data.Stone;
		else if(data.GachaPoint > 0)
			return data.GachaPoint;
		
		return -1;
	}
}
