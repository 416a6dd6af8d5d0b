/*
 * Exposes a map-number text label as a string property.
 */
using UnityEngine;

public class mapNumberPanel : Control {
	[SerializeField]
	TextMesh mapNumber;

	public string MapNumber
	{
		set 
		{
			mapNumber.text = value;
		}
		get
		{
			return mapNumber.text;
		}
	}
}
