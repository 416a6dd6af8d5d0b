/*
 * Fades the screen by animating the alpha of a child sprite named fadePlane. fadeIn and fadeOut
 * start a timed change over duralation seconds, which Update advances until the state settles on
 * stay (clear) or cover (opaque); covered and stay jump there at once. It begins covered, and
 * Start must run before any call that touches fadePlane.
 */
using UnityEngine;
using System.Collections.Generic;

//フェードを管理する
public class Fader : MonoBehaviour {

	private enum State{
		_none_,
		fadeIn,
		stay,
		fadeOut,
		cover,
	};

	const string FADE_PLANE_NAME = "fadePlane";

	GameObject fadePlane;
	public Camera fadeCamera;

	Dictionary<string,GameObject> items = new Dictionary<string, GameObject>();

	Vector4 color		= new Vector4(0,0,0,1);
	State state = State.cover;
	float duralation = 0.25f;
	float time;

	[SerializeField]
	GameObject loadingIcon;

	public Vector4 Color{
		get { return color; }
		set{
			color = value;
			fadePlane.GetComponent<SpriteRenderer>().color = color;
		}
	}

	// Use this for initialization
	void Start () {

		//横方向に伸ばして対応
		float scl_x = fadeCamera.aspect / ( 5.0f /3.0f) ;
		// Stretches horizontally by the camera aspect over 5:3, so a 16:9 camera (aspect about
		// 1.78) gives an x scale of about 1.07.
		gameObject.transform.localScale = new Vector3( scl_x ,1.0f,1.0f) ;

		foreach (Transform item in this.transform)
		{
			// Dictionary.Add throws if two children share a name, and the lookup below throws if
			// no child is named fadePlane.
			items.Add(item.gameObject.name,item.gameObject);
		}

		fadePlane = items[FADE_PLANE_NAME];
		fadePlane.GetComponent<SpriteRenderer>().color = color;

	}
	
	// Update is called once per frame
	void Update () {
	
		switch(state){
		case State.fadeIn:
			time = Mathf.Clamp(time+Time.deltaTime/duralation,0.0f,1.0f);
			color.w = 1.0f - time;

			if(time ==1.0f){
				color.w = 0.0f;
				state = State.stay;
			}

			fadePlane.GetComponent<SpriteRenderer>().color = color;

		break;

		case State.fadeOut:
			time = Mathf.Clamp(time+Time.deltaTime/duralation,0.0f,1.0f);
			color.w = time;

			if(time ==1.0f){
				color.w = 1.0f;
				state = State.cover;
			}

			fadePlane.GetComponent<SpriteRenderer>().color = color;

			break;
		}
	}

	public bool isStay {
		get {
			return state == State.stay;
		}
	}

	public bool isCoverd {
		get {
			return state == State.cover;
		}
	}

	//強制的に画面をおおう状態にする
	public void covered()
	{
		state = State.cover;
		color.w = 1.0f;
		fadePlane.GetComponent<SpriteRenderer>().color = color;
	}

	//強制的にフェードを外す
	public void stay()
	{
		state = State.stay;
		color.w = 0f;
		fadePlane.GetComponent<SpriteRenderer>().color = color;
	}

	public void fadeIn()
	{
		if (state == State.fadeIn || state == State.stay ) return;

		if(state != State.fadeOut)
		{
			time = 0;
		}
		else
		{
			// Reversing mid fade-out keeps the current alpha: at time 0.3 alpha is 0.3, and the
			// fade-in then starts at time 0.7, which is also alpha 0.3.
			time = Mathf.Clamp( 1.0f - time,0.0f,1.0f);
		}

		if (loadingIcon != null)
		{
			loadingIcon.GetComponent<Animator>().SetInteger("state", 2);
		}

		state = State.fadeIn;
	}

	public void fadeOut()
	{
		if (state == State.fadeOut || state== State.cover) return;

		if(state != State.fadeIn)
		{
			time = 0;

		}
		else
		{
			time = Mathf.Clamp(1.0f - time,0.0f,1.0f);
		}

		state = State.fadeOut;
	}

}
