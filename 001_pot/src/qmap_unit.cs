/*
 * Test unit nudged 0.1 units by each arrow key press, with depth derived from position.
 */
using UnityEngine;

public class qmap_unit : MonoBehaviour

{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame

	void Update ()
	{
		Vector3 pos = transform.localPosition;
		if( Input.GetKeyDown(KeyCode.UpArrow) == true ) 
		{
			pos.y += 0.1f;
		}
		if( Input.GetKeyDown(KeyCode.DownArrow) == true ) 
		{
			pos.y -= 0.1f;
		}

		if( Input.GetKeyDown(KeyCode.LeftArrow) == true ) 
		{
			pos.x -= 0.1f;
		}
		if( Input.GetKeyDown(KeyCode.RightArrow) == true )
		{
			pos.x += 0.1f;
		}
	
		// Depth is -99 plus floor(y) plus floor(x*0.001). For y = 2.3 and x = 0.5 this gives -99 +
		// 2 + 0 = -97, so z changes only when y crosses a whole unit or x a multiple of 1000.
		pos.z = -99 + Mathf.Floor( pos.y ) + Mathf.Floor( pos.x*0.001f );
		transform.localPosition = pos;	
	}

	void OnKeyPress ()
	{

	}
}
