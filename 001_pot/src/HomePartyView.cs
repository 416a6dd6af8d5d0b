/*
 * Lets the player spin the 3D home party by dragging on this object's 2D collider. The turn
 * carries on after release, slows down and settles on a multiple of 72 degrees. Tapping a unit in
 * the 3D view makes it attack and speak.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System.Security.Cryptography;
using Calrivio;
using Calrivio.peripheral;

public class HomePartyView : MonoBehaviour {

	public Camera camera3d;
	public List<HomePartyUnit>	partyUnits = new List<HomePartyUnit>();

	public Transform		partyBase;	// Party全体
	public Transform        table_main;
	public Transform 		G_A;
	public Transform[]		G_B;

	#region public
	public Camera controlCamera{
		get{
			return ui_root.instance.controlCamera;
		}
	}
	#endregion

	Dictionary<string, GameObject> items = new Dictionary<string, GameObject>();

	/// <summary>
	/// Adds each direct child under the key path plus its name. Dictionary.Add throws if two
	/// children produce the same key.
	/// </summary>
	void collectItems( Transform transform, string path )
	{
		for( int i = 0 ; i < transform.childCount ; i++ ){
			GameObject child = transform.GetChild (i).gameObject;
			items.Add(path + child.name, child);
			Debug.Log(child.name);
		}
	}

	void Start () {
	}

	private Vector2	lastPos;
	private bool focus = false;

	private float verocity = 0;

	// Update is called once per frame
	void Update () {

		Calrivio.peripheral.Touch touch = Calrivio.peripheral.Touch.Instance;

		if( touch.isReleased(0) ){
			focus = false;
		}
		if( touch.isPressed(0) ){
			lastPos = controlCamera.ScreenToWorldPoint( touch.getPosition(0) );
			// A drag counts only if the press starts inside this object's 2D collider.
			if( collider2D.OverlapPoint( lastPos ) ){
				focus = true;
			}
		}
		if( focus && Calrivio.peripheral.Touch.Instance.isMoved(0) ){
			Vector2 pos = controlCamera.ScreenToWorldPoint( Calrivio.peripheral.Touch.Instance.getPosition(0) );
			Vector2 deltaPos = pos - lastPos;

			// Example: a rightward drag of half the camera's orthographic size turns the base by
			// -90 degrees. G_A turns by dG_B and each G_B by dG_A; for dHomeParty 10, dG_A is
			// -22.5 and dG_B is 16.875.
			float dHomeParty	= -(180.0f * deltaPos.x/controlCamera.orthographicSize);
			float dG_A			= dHomeParty * -2.25f;
			float dG_B			= dG_A * -0.75f;

			partyBase.Rotate(new Vector3(0.0f,dHomeParty,0.0f));
			table_main.Rotate(new Vector3(0.0f,dHomeParty,0.0f));
			G_A.Rotate(new Vector3(0.0f,dG_B,0.0f));
			foreach(Transform T in G_B ){
				T.Rotate(new Vector3(0.0f,dG_A,0.0f));
			}
			// Stored negated, so that -verocity in the release branch keeps turning in the drag's
			// direction.
			verocity = -dHomeParty;
			lastPos = pos;
		}else{

			float localRot = partyBase.localRotation.eulerAngles.y;
			// x is the offset from the nearest 72 degree step, as a fraction between -0.5 and 0.5.
			// Converted back to degrees and divided by 20, it pulls the base 1/20 of the way back
			// each frame. Example: at 80 degrees, x is 0.111, giving a 0.4 degree correction
			// toward 72.
			float x = (localRot/72f+0.5f)%1f-0.5f;
			x /= 20f;
			x *= 72f;

			// Velocity shrinks by a factor of 1.25 each frame.
			verocity /= 1.25f;
			float dHomeParty	= -verocity - x;
			// This factor matches the drag branch.
			float dG_A			= dHomeParty * -2.25f;
			float dG_B			= dG_A * -0.75f;

			partyBase.Rotate(new Vector3(0.0f,dHomeParty,0.0f));
			table_main.Rotate(new Vector3(0.0f,dHomeParty,0.0f));
			G_A.Rotate(new Vector3(0.0f,dG_B,0.0f));
			foreach(Transform T in G_B ){
				T.Rotate(new Vector3(0.0f,dG_A,0.0f));
			}
		}

		if ( touch.isTaped(0)){
			Vector3 tapPos = touch.getPosition(0);
			tapPos.z = camera3d.transform.localPosition.z;

			Ray r = camera3d.ScreenPointToRay(tapPos);
			RaycastHit r_hit;

			// Whatever 3D collider the tap ray hits first is treated as a party unit.
			if( Physics.Raycast( r, out r_hit) ){
				r_hit.collider.gameObject.GetComponent<HomePartyUnit>().AnimId = ResUnitSprite.EAnim.ATACK_F_ANIM;
				ui_root.instance.VOICE( r_hit.collider.gameObject.GetComponent<HomePartyUnit>().ResName + ".1_cv" );
			}
		}
	}
}
