/*
 * Drives a title screen whose four TextButtons share one tap handler that branches on the id the
 * tapped button reports. The handler acts only in the stay state, which start() sets. Id 0 stops
 * the BGM, plays a sound effect and moves to end, which isEnd reports. Id 1 opens the data
 * migration menu, and id 2 hands ApiService.mailTo a mail body with client and data versions,
 * player ID and device details. Id 3 clears the web view's cached responses. Update only adds to
 * time and changes no state.
 */
using UnityEngine;
using System.Collections.Generic;

public class Title : MonoBehaviour {
	[SerializeField] private TitleRoot titleRoot;
	[SerializeField] private TextButton back;
	[SerializeField] private TextButton dataMigrationButton;
	[SerializeField] private TextButton inquiryButton;
	[SerializeField] private TextButton chcheClear;

    private Dictionary<string, GameObject> items = new Dictionary<string, GameObject>();

	/// <summary>
	/// Keys are path plus child name; a duplicate child name makes Dictionary.Add throw.
	/// </summary>
	private void collectItems(Transform transform, string path) {
		for(int i = 0; i < transform.childCount; ++i) {
			GameObject obj = base.transform.GetChild(i).gameObject;
			items.Add(path + obj.name, obj);
		}
	}

	private void dumpItems() {
		foreach(string item_key in items.Keys) {
			Debug.Log(item_key);
		}
	}

	private enum State {
		_none_ = 0,
		fadeIn,
		stay,
		fadeOut,
		end,
	}

	private	State state;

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
		state 		= State.stay;
	}

	// Use this for initialization
	void Awake () {

	}

	// Use this for initialization
	void Start () {
		collectItems(transform, string.Empty);
        
		//★膨大なタップイベントが無駄なので
		back.onTapedEvent 					= buttons_onTpedEvent;
		dataMigrationButton.onTapedEvent 	= buttons_onTpedEvent;
		inquiryButton.onTapedEvent 			= buttons_onTpedEvent;
		chcheClear.onTapedEvent				= buttons_onTpedEvent;
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;

		switch (state) {
		case State.stay:
			break;
		case State.end:
			break;
		}
	}

	public void buttons_onTpedEvent(Control sender, int id, int status) {
		// Taps are ignored outside stay, so once id 0 has set end, no button does anything more.
		if (state != State.stay) {
			return;
		}

		switch(id){
			case 0:
				state = State.end;
                ui_root.instance.audioSourceBgm.Stop();
                ui_root.instance.SE("18決定音");
				break;
			case 1:
				ui_root.instance.showMenu("ui_data_migration");
				break;
			case 2:
				// The body lists the client version, master data version, player ID and the system
				// info lines, one value per line.
				string info = string.Format("まもパぺ\nver.{0}\ndat.{1}\nPlayerID:{2}\n{3}\n", 
					pot.Env.clientVersionString, 
					pot.MstData.LibraryAsset.VersionString, 
					pot.Env.PlayerID,
					getSystemInfoString());
                ApiService.mailTo("inquiry@support.example", "[まもパぺ]お問い合わせ", 
					string.Format("お問い合わせ内容：\n\n{0}", info));
				break;
			case 3:
				Debug.Log("removeAllCachedResponses");
				WebViewObject.removeAllCachedResponses();
				break;
		}
	}

	/// <summary>
	/// Builds five "Label:value" lines from SystemInfo; the memory sizes are reported in megabytes,
	/// hence the MB suffixes.
	/// </summary>
	private string getSystemInfoString() {
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		builder.AppendFormat("OS:{0}\n", SystemInfo.operatingSystem);
		builder.AppendFormat("CPU:{0}\n", SystemInfo.deviceModel);
		builder.AppendFormat("SystemMemory:{0}MB\n", SystemInfo.systemMemorySize);
		builder.AppendFormat("GraphicsDevice:{0}\n", SystemInfo.graphicsDeviceName);
		builder.AppendFormat("GraphicsMemory:{0}MB\n", SystemInfo.graphicsMemorySize);
		return builder.ToString();
	}
}
