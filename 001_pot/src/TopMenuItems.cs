/*
 * This is the button strip of a top menu. Awake forwards each child button's tap to this control's
 * own onTapedEvent, which TopMenuScene sets to its handler. changeStateStay and changeStateDestroy
 * set the animator state and tell the owning scene it has settled or may be destroyed.
 */
using UnityEngine;

public class TopMenuItems : Control
{
	[SerializeField]
	private TopMenuScene scene;
	[SerializeField]
	private Control[] buttons;
	
	private void onTaped( Control sender, int id, int status )
	{
		onTapedEvent( sender, id, status );
	}
	void Awake()
	{
		foreach( Control c in buttons )
		{
			c.onTapedEvent = onTaped;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void changeStateStay()
	{
		gameObject.GetComponent<Animator>().SetInteger( "state", 2 );
		scene.__stay();
	}
	
	internal void hide()
	{
		gameObject.GetComponent<Animator>().SetInteger( "state", 3 );
	}
	
	private void changeStateDestroy()
	{
		if( scene != null )
		{
			scene.SelfDestroy();
		}
	}
}
