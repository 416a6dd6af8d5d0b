/*
 * Wraps a plate's sprite renderer, header number and text; ShowNum and ShowText do nothing when
 * their component is not assigned.
 */
using UnityEngine;

public class sprite_summon_plate : MonoBehaviour
{
	[SerializeField]
	headerNum	header_num;
	
	[SerializeField]
	TextMesh	text_mesh;
	
	[SerializeField]
	SpriteRenderer	plate;
	
	public Sprite sprite
	{
		get{
			return plate.sprite;
		}
		set{
			plate.sprite = value;
		}
	}
	
	public SpriteRenderer Plate
	{
		get{ return plate;}
		set{ plate = value;}
	}
	
	public int ShowNum
	{
		set
		{
			if(header_num == null)
				return;
			header_num.setValue(value);
		}
	}
	
	public string ShowText
	{
		set
		{
			if(text_mesh == null)
				return;
			
			text_mesh.text = value;
		}
	}
}
