/*
 * Creates a summon button from a prefab. When menu data is given, it replaces the button's tap
 * handler and tags the button with the GachaID, so the handler can tell which gacha was tapped.
 */
using UnityEngine;

public class EventSummonButton : MonoBehaviour
{
	[SerializeField]
	TextButton	button;
	
	[SerializeField]
	SpriteRenderer			back;
	
	public static EventSummonButton show(GameObject prefab , pot.UsrSummonMenuItem data , Control.Event onTaped)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
        EventSummonButton parts = obj.GetComponent<EventSummonButton>();
		
		if(data != null)
		{
			parts.button.onTapedEvent = new Control.Event(onTaped);
			parts.button.Id = data.GachaID;
		}
		
		return parts;
	}
}
