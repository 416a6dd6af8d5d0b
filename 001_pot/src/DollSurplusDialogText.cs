/*
 * Exposes one optional TextMesh as a string; with none assigned it reads as empty and ignores
 * writes.
 */
using UnityEngine;

public class DollSurplusDialogText : MonoBehaviour
{
	[SerializeField]
	TextMesh 	over;
	
	public string Over
	{
		get{ if(over == null) return string.Empty; return over.text;}
		set{ if(over == null) return; over.text = value;}
	}
}
