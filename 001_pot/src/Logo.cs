/*
 * Runs a splash sequence of LOGO entries, each naming a child sprite and a display time, through
 * the body fader owned by ui_root. Start gathers this object's children into items by name and
 * makes their sprites fully transparent. Update does nothing until start() sets the covered state.
 * From there each picture goes through covered, fadeIn, stay and fadeOut, and a tap can cut a
 * fade-in short or move to the next picture. The state becomes end once pic reaches the number of
 * collected children.
 */
using UnityEngine;
using System.Collections.Generic;

public class Logo : MonoBehaviour {

	[SerializeField] private GameObject faderObject;

	/// <summary>
	/// Each res_name must equal a child object's name, since Update looks sprites up in items by
	/// that key.
	/// </summary>
	private LOGO[] pics = new LOGO[1]{
		new LOGO("attention", 5)
	};

	private Dictionary<string, GameObject> items = new Dictionary<string, GameObject>();

	/// <summary>
	/// Keys are path plus child name, so the empty path from Start gives bare names; two children
	/// with the same name make Dictionary.Add throw.
	/// </summary>
	private void collectItems(Transform transform, string path) {
		for(int i = 0; i < transform.childCount; ++i) {
			GameObject obj = base.transform.GetChild(i).gameObject;
			items.Add(path + obj.name, obj);
		}
	}

	private Fader fader {
		get {
			return ui_root.instance.bodyFader;
		}
	}

	private class LOGO {
		public string res_name;
		public float timeSec;

		public LOGO(string res_name, float timeSec) {
			this.res_name = res_name;
			this.timeSec = timeSec;
		}
	}

	private int pic;

	private enum State {
		_none_ = 0,
		fadeIn,
		stay,
		fadeOut,
		covered,
		end,
	}
	
	private State state;

	private	float time = 0f;

	public bool isEnd {
		get { 
			return state == State.end; 
		}
	}

	/// <summary>
	/// Init starts this instance.
	/// </summary>
	public void start() {
		pic	 		= 0;
		state 		= State.covered;
	}

	// Use this for initialization
	void Awake () {

	}

	// Use this for initialization
	void Start () {
		collectItems(transform, string.Empty);

		foreach(string item_key in items.Keys) {
			items[item_key].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		}
	}

	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;

		switch (state) {
		case State.covered:
			items[pics[pic].res_name].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			fader.fadeIn();
			state = State.fadeIn;
			break;

		case State.fadeIn:
			// A tap skips the rest of the fade-in by forcing the fader into its stay state.
			if (Calrivio.peripheral.Touch.Instance.isTaped(0)) {
				fader.stay();
			}

			if (fader.isStay) {
				time = 0.0f;
				state = State.stay;
			}
			break;

		case State.stay:
			if (Calrivio.peripheral.Touch.Instance.isTaped(0)) {
				items[pics[pic].res_name].GetComponent<SpriteRenderer>().enabled = false;
				++pic;

				if (pic>=items.Keys.Count) {
					fader.covered();
					state = State.end;
					return;
				}

				items[pics[pic].res_name].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
				time = 0f;
			}
			
			// With timeSec 5, the picture stays for just over 5 seconds of summed deltaTime before
			// fading out; time was reset on entering stay, so the fade-in is not counted.
			if(time > pics[pic].timeSec) {
				time = 0f;
				fader.fadeOut();
				state = State.fadeOut;
			}
			break;

		case State.fadeOut:
			if (fader.isCoverd) {
				items[pics[pic].res_name].GetComponent<SpriteRenderer>().enabled = false;
				++pic;

				if (pic>=items.Keys.Count) {
					state = State.end;
				} else {
					time = 0.0f;
					state = State.covered;
				}
			}
			break;
		}



	}
}
