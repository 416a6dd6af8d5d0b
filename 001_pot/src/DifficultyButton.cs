/*
 * Exposes a difficulty TextButton and sets its description text, ignoring the write when no
 * TextMesh is assigned.
 */
using UnityEngine;

public class DifficultyButton : MonoBehaviour
{
	[SerializeField]
	private TextButton
			button = null;

	[SerializeField]
	private TextMesh
			stage_adv = null;
	
	public TextButton Button{
	    get { return button; }
	}
	public string StageAdvText{
	    set{
			if(stage_adv == null)	return;
			stage_adv.text = value;
		}
	}
}
