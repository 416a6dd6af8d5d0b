/*
 * Vertical scrolling list of QuestRow rows placed under a child named "scrollPane" and viewed
 * through camera2D. Each row forwards its press, release, move and tap events to listBox. Dragging
 * moves the pane by the drag delta, and after release that last delta decays each frame to give
 * inertia. Tapping a QuestRow raises onSelect with the row's MapID. Every frame, updateViewport
 * resizes the camera from the height of the BoxCollider2D.
 */
using UnityEngine;
using System.Collections.Generic;

public class listBox : Control {
	/// <summary>
	/// The pane's starting local position, restored by Clear.
	/// </summary>
	private Vector3 both;

	public delegate void Event(object sender, int value);
	public Event onSelect;
	
	// 行のプレハブ
	public GameObject rowPrefab;

	// カメラ
	public Camera camera2D;

	// マウス位置前回値
	private Vector3 lastPos;

	// 垂直速度
	private float velocity;
	
	private bool focused;
	
	// UI部品辞書
	private Dictionary<string,GameObject> items = new Dictionary<string,GameObject>();
	// 行リスト
	private List<GameObject> rows = new List<GameObject>();
	
	// UI部品を探す
    private void collectItems (Transform transform, string path) {
		// Only direct children are collected, keyed by name. Dictionary.Add throws on a duplicate
		// name, and onStart needs a child named "scrollPane".
		for (int i = 0; i < transform.childCount; i++) {
			GameObject child = gameObject.transform.GetChild(i).gameObject;
			items.Add(path + child.name, child);
            Debug.Log(child.name);
		}
	}
	
	// 初期化
	public override void onStart () {
		collectItems(gameObject.transform, string.Empty);
		both = items["scrollPane"].transform.localPosition;
		updateViewport();
	}

	// Update is called once per frame
	public override void onUpdate () {
		updateViewport();			
		if (!focused) {
			// Inertia only runs while no drag is active. Example: a last delta of 2 gives 1.6,
			// then 1.28, shrinking geometrically toward zero without reaching it.
			velocity /= 1.25f;
			items["scrollPane"].transform.localPosition += new Vector3(0f, velocity, 0f);
		}
	}
	
	// スクロール対象を押下した瞬間に呼ばれたとき
	public override void onPressed (Control sender, Vector2 pos, Vector2 dif) {
		focused = true;
	}
	
	// スクロール対象を離した瞬間に呼ばれたとき
	public override void onReleased (Control sender, Vector2 pos, Vector2 dif) {
		focused = false;
	}

	// スクロール
	public override void onMoved (Control sender, Vector2 pos, Vector2 dif) {
		items["scrollPane"].transform.localPosition += new Vector3(0f, dif.y, 0f);
		velocity = dif.y;
	}

    // スクロール対象をクリックした時に呼ばれる
    public override void onTaped (Control sender, Vector2 pos, Vector2 dif) {
        if (sender != null) {        
            QuestRow row = sender as QuestRow;
            if (row != null) {
                // Passes the row's GameObject and its MapID.
                onSelect(row.gameObject, row.MapID);
            }
        }

        base.onTaped(sender, pos, dif);
    }

    // 全行を削除
    public void Clear () {
        foreach (GameObject row in rows) {
			Destroy(row);
		}
		rows.Clear();
		
		items["scrollPane"].transform.localPosition = both;
	}

	// 最後尾に行を追加
	public void Apend(string text, int id){
		GameObject row = (GameObject)GameObject.Instantiate(rowPrefab, Vector3.zero, Quaternion.identity); 
		row.transform.parent = items["scrollPane"].transform;
		row.transform.localPosition = Vector3.zero;
		row.transform.localScale = Vector3.one;
		
		QuestRow r = row.GetComponent<QuestRow>();
		r.Text = text;
		r.MapID = id;
		// Integer division: an id of 1203 gives StageID 12.
		r.StageID = id / 100;
		r.controlOnPressed += this.onPressed;
		r.controlOnReleased += this.onReleased;
		r.controlOnMoved += this.onMoved;
		r.controlOnTaped += this.onTaped;
		
		rows.Add(row);
		layoutRows();

	}
	
	// 最前行に行を追加
	public void Prepend(string text, int id){
		GameObject row = (GameObject)GameObject.Instantiate(rowPrefab, Vector3.zero, Quaternion.identity);
		row.transform.parent = items["scrollPane"].transform;
		row.transform.localPosition = Vector3.zero;
		row.transform.localScale = Vector3.one;

		QuestRow r = row.GetComponent<QuestRow>();
		r.Text = text;
		r.MapID = id;
		r.StageID = id / 100;
		r.controlOnPressed += this.onPressed;
		r.controlOnReleased += this.onReleased;
		r.controlOnMoved += this.onMoved;
		r.controlOnTaped += this.onTaped;

		// Inserting at index 0 and laying out again shifts every existing row down by the new
		// row's height.
		rows.Insert(0,row);
		layoutRows();
	}
	
	// 行の再配置
	private void layoutRows(){
		// Rows are stacked downward from y = 0 by their heights. With heights 10 and 12, the rows
		// sit at 0 and -10, and a third row would go at -22.
		Vector3 offset = Vector3.zero;
		foreach(GameObject row in rows){
			row.transform.localPosition = offset;
			offset.y -= row.GetComponent<QuestRow>().Size.y;
		}
	}
	
	// カメラビューを再調整
	private void updateViewport(){
		// The aspect is capped at 0.6666667, and unit = 0.6 / aspect. Example: an aspect of 0.5
		// gives 1.2, while any wider screen gives 0.9.
		float aspectForFourThree = Camera.main.aspect;
		if(aspectForFourThree > 0.6666667f){
			aspectForFourThree = 0.6666667f; 
		}
		float unit = 60.0f / 100.0f / aspectForFourThree;

		// 押し下げを戻す
		float y = camera2D.orthographicSize;
		
		
		// 行数
		Vector2 size = gameObject.GetComponent<BoxCollider2D>().size;
		
		// ビューポートの高さ
		Rect viewport = camera2D.rect;
		// The viewport's normalized y centre follows camera2D's world y, and its height scales
		// with the collider height.
		viewport.center = new Vector2(viewport.center.x, (camera2D.transform.position.y + 40) / 80.0f);
		viewport.height = size.y / 80.0f / unit;
		camera2D.rect = viewport;
		
		// 表示される高さを定める(unit⇒40≒1920       ÷80≒24)
		camera2D.orthographicSize = size.y / 2;   
		
		// 押し下げる
		Vector3 offset = items["scrollPane"].transform.localPosition;
		// The pane moves by the same amount the orthographic size changed. Example: going from 10
		// to 12 raises it by 2.
		offset.y += (camera2D.orthographicSize - y);
		items["scrollPane"].transform.localPosition = offset;
	}
	
}
