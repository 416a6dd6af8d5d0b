/*
 * Cycles the Animator "state" through 0, 1 and 2, advancing one step after every loop + 1 calls to
 * end.
 */
using UnityEngine;

public class loadingAnime : MonoBehaviour {

	[SerializeField]
	private int loop = 3;
	private int count = 0;
	private int state = 0;
	
	private void end()
	{
		count++;
		// With loop 3, the fourth call advances the state and resets the count.
		if(count > loop)
		{
			count = 0;
			state = (state + 1) % 3;
			gameObject.GetComponent<Animator>().SetInteger("state" , state);
		}
	}
}
