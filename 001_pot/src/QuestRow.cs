/*
 * Quest row widget built on Control. It holds stage, map and title values set from outside. On
 * start it indexes its direct children by name and writes the title into the child named
 * questTitle. Size is fixed at 40 by 6.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// クエスト行ウィジェット。
/// </summary>
public class QuestRow : Control
{
	/// <summary>
	/// 項目名に対応するゲームオブジェクトを保持する辞書。
	/// </summary>
	private Dictionary<string, GameObject> items = new Dictionary<string, GameObject>();
	private string text;
	private int stage_id;
	private int map_id;
	
	/// <summary>
	/// items辞書に項目を追加します。
	/// </summary>
	private void collectItems(Transform transform, string path)
	{
		// Collects direct children only; deeper children would need another call with a path
		// prefix. A duplicate child name makes Dictionary.Add throw. Each key is also logged.
		for (int i=0; i<transform.childCount; i++)
		{
			GameObject childObject = transform.GetChild(i).gameObject;
			items.Add(path + childObject.name, childObject);
			Debug.Log(path + childObject.name);
		}
	}

	/// <summary>
	/// ステージID。
	/// </summary>
	public int StageID
	{
		get
		{
			return stage_id;
		}
		set
		{
			stage_id = value;
		}
	}
	
	/// <summary>
	/// マップID。
	/// </summary>
	public int MapID
	{
		get
		{
			return map_id;
		}
		set
		{
			map_id = value;
		}
	}

	/// <summary>
	/// クエスト名。
	/// </summary>
	public string Text
	{
		get
		{
			return text;
		}
		set
		{
			text = value;
		}
	}
	
	/// <summary>
	/// ウィジェットのサイズ。
	/// </summary>
	public Vector2 Size
	{
		get
		{
			return new Vector2(40.0f,6.0f);
		}
	}
	
	/// <summary>
	/// 開始イベント。
	/// </summary>
	public override void onStart()
	{
		collectItems(this.gameObject.transform, "");
		// Throws if no child is named questTitle. Text must be set before onStart for the title to
		// appear.
		items["questTitle"].GetComponent<TextMesh>().text = text;
	}
	
	/// <summary>
	/// 更新イベント。
	/// </summary>
	public override void onUpdate ()
	{
		base.onUpdate ();
	}
}
