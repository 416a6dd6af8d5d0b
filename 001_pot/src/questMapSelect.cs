/*
 * Keeps a vertical list of map labels for one stage under the origin transform. show(stage_id)
 * looks up the stage; initMap clears the list, prepends a label for each map the user has opened
 * and lays the rows out top to bottom, while apend adds at the end instead. Each label forwards
 * its press, release, move and tap events back to this control. Press and release toggle the drift
 * in onUpdate, and a tap passes on that map's id and hides the other rows. both holds origin's
 * starting position so clear can restore it.
 */
using UnityEngine;
using System.Collections.Generic;

public class questMapSelect : Control {

    /// <summary>
    /// ステージの原点
    /// </summary>
    /// 
    [SerializeField]
    private UnityEngine.Transform origin;
    /// <summary>
    /// Local position of origin saved in onStart; clear puts origin back there after removing the
    /// rows.
    /// </summary>
    private Vector3 both;

    /// <summary>
    /// マップのプレハブ
    /// </summary>
    /// 
    [SerializeField]
    private UnityEngine.GameObject mapLabelPrefab;

	public delegate void Event(object sender, int value);

	public Event onSelect;

	private List<GameObject> rows = new List<GameObject>();

	private Vector3 lastPos;

	/// <summary>
	/// Vertical speed applied to origin while no label is held; onUpdate decays it.
	/// </summary>
	private float velocity;

	private bool focused;

	private float scrollMin = 14;
	private float scrollMax = 14;

	public override void onStart()
	{
        both = origin.localPosition;
	}

	public override void onUpdate()
	{
		if (!focused) {
			// The speed shrinks by a factor of 1.25 each frame, e.g. 1.0, then 0.8, then 0.64, and
			// origin moves by the current value.
			velocity /= 1.25f;
            origin.localPosition += new Vector3(0, velocity, 0);
		}

	}

	public override void onPressed(Control sender, Vector2 pos, Vector2 dif)
	{
		focused = true;
	}

	public override void onReleased(Control sender, Vector2 pos, Vector2 dif)
	{
		focused = false;
	}

	public override void onMoved(Control sender, Vector2 pos, Vector2 dif)
	{
	}

	public override void onTaped(Control sender, Vector2 pos, Vector2 dif)
	{
		if (sender != null)
        {
			stageLabel label = sender as stageLabel;
			if (label != null) {

				// Position of the tapped label in rows; after initMap, index 0 holds the label
				// that was prepended last.
				int index = rows.IndexOf (sender.gameObject);

				// For rows after the first, this control is moved to 6.1 units per index, e.g.
				// index 2 gives y = 12.2.
				if (index >= 1) {
					Vector3 pos_temp = transform.localPosition;
					pos_temp.y = index * 6.1f;
					transform.localPosition = pos_temp;
				}

				// Passes the tapped control and its MapID on through the inherited tap event.
				onTapedEvent (sender, label.MapID, 2);

				// Every row is hidden, and then only the tapped one is shown again.
				hide ();
				rows[index].SetActive (true);
			}
		}
	}

	/// <summary>
	/// すべてのマップを見せる
	/// </summary>
	/// 
	public void show()
	{
		foreach (GameObject go in rows) {
			go.SetActive (true);
		}
	}

    /// <summary>
    /// 全てのマップを消す
    /// </summary>
    /// 
	public void hide()
	{
		foreach (GameObject go in rows) {
			go.SetActive(false);
		}
	}

	/// <summary>
	/// クリアする
	/// </summary>
	/// 
	public void clear()
	{
		// Destroys every label and resets origin, so the list can be rebuilt from an empty state.
		foreach (GameObject go in rows) {
			GameObject.Destroy(go);
		}
		rows.Clear ();

        origin.localPosition = both;
	}

    /// <summary>
    /// 生成ボタン
    /// </summary>
    /// 
    public static stageLabel ceratePrefab(GameObject prefab, int id)
    {
        // Fills a label from master data for id without parenting it or wiring its events; StageID
        // uses integer division, e.g. 1203 gives 12.
        pot.MstMapData mapData = pot.MstData.LibraryQuestStage.getMap(id);

        GameObject inst = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        stageLabel label = inst.GetComponent<stageLabel>();
        label.MapID = id;
        label.StageID = id / 100;
        label.stamina = mapData.Stamina;
        label.wave = mapData.MapSelectEncountNum;

        return label;
    }


    /// <summary>
    /// リストの末尾に追加
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// 
    public void apend(int id)
    {
        // A map that the user has not opened is skipped without adding a row.
        if (pot.UsrData.isMapOpen(id) == true)
        {
            pot.MstMapData mapData = pot.MstData.LibraryQuestStage.getMap(id);

            GameObject inst = GameObject.Instantiate(mapLabelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // The label is parented first, and then its local position and scale are reset so it
            // sits at origin at prefab size.
            inst.transform.parent = origin;
            inst.transform.localPosition = Vector3.zero;
            inst.transform.localScale = Vector3.one;
            stageLabel label = inst.GetComponent<stageLabel>();
            label.MapID = id;
            label.StageID = id / 100;
            label.stamina = mapData.Stamina;
            label.wave = mapData.MapSelectEncountNum;
            // Routes the label's input to this control; onTaped finds the hit label by looking it
            // up in rows.
            label.controlOnPressed += this.onPressed;
            label.controlOnReleased += this.onReleased;
            label.controlOnMoved += this.onMoved;
            label.controlOnTaped += this.onTaped;

            rows.Add(inst);

            // Every add lays out all rows again, because an insert shifts the positions of the
            // ones after it.
            layoutRows();
        }
    }

    /// <summary>
    /// リストの先頭に追加
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// 
    public void prepend(int id)
    {
        if (pot.UsrData.isMapOpen(id) == true)
        {
            pot.MstMapData mapData = pot.MstData.LibraryQuestStage.getMap(id);

            GameObject inst = GameObject.Instantiate(mapLabelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            inst.transform.parent = origin;
            inst.transform.localPosition = Vector3.zero;
            inst.transform.localScale = Vector3.one;
            stageLabel label = inst.GetComponent<stageLabel>();
            label.MapID = id;
            label.StageID = id / 100;
            label.stamina = mapData.Stamina;
            label.wave = mapData.MapSelectEncountNum;
            // Only prepend sets the title sprite; labels added through apend keep the prefab's
            // title.
            label.titleSprite = findTitle(id);
            label.controlOnPressed += this.onPressed;
            label.controlOnReleased += this.onReleased;
            label.controlOnMoved += this.onMoved;
            label.controlOnTaped += this.onTaped;

            rows.Insert(0, inst);

            layoutRows();
        }
    }

    /// <summary>
    /// タイトル画像の検索
    /// </summary>
    /// <returns>The title.</returns>
    /// <param name="id">Identifier.</param>
    /// 
    private Sprite findTitle(int id)
    {
        // The asset name is the stage part padded to three digits plus the map part, e.g. id 1203
        // gives qstage_012_3.
        string path = string.Format("qstage_{0}_{1}", (id / 100).ToString("000"), (id % 100));

        // Returns null when the quest bundle is not available or holds no sprite of that name.
        AssetBundle bundle = RuntimeData.GetBundle("quest");

        if (bundle != null)
        {
            return bundle.Load(path, typeof(Sprite)) as Sprite;
        }

        return null;
    }

    /// <summary>
    /// 再配置
    /// </summary>
    /// 
    private void layoutRows()
    {
        Vector3 pos = Vector3.zero;
        // Every row gets the same small z offset of -0.01 relative to origin.
        pos.z = -0.01f;

        // Rows stack downward from y = 0 in list order; with plates 5 units tall, they land at 0,
        // -5.8 and -11.6.
        foreach (GameObject label in rows)
        {
            label.transform.localPosition = pos;

            // 自身の高さ + マージン
            pos.y -= label.GetComponent<stageLabel>().size.y + 0.8f;
        }
    }


	/// <summary>
	/// 表示する
	/// </summary>
	/// 
	/// 
	public void show(int stage_id)
	{
		pot.MstStageData stage = pot.MstData.LibraryQuestStage.getStage (stage_id);

		initMap (stage);
	}

    /// <summary>
    /// 追加
    /// </summary>
    /// <param name="stage">Stage.</param>
    /// 
    private void initMap(pot.MstStageData stage)
    {
        clear ();

        foreach( pot.MstMapData map_data in stage.MapData )
        {
            // Each id is converted through OldConvertReferenceMapId, and prepending reverses the
            // master order, so the last map in stage.MapData ends up first in rows.
            prepend (pot.MstData.OldConvertReferenceMapId(map_data.MapID, map_data.StageID));
        }

        // A default Bounds starts at the origin with zero size, so the combined bounds always
        // include the point (0,0,0).
        Bounds bound = new Bounds ();
			
		foreach (GameObject row in rows) {
			// Rows without a title sprite, for example when the quest bundle was not
			// loaded, are left out of the bounds.
			var title = row.GetComponent<stageLabel>().titleSprite;
			if (title == null) {
				continue;
			}
			Bounds local_bound = title.bounds;

			bound.Encapsulate (local_bound);
		}

        // scrollMax is the starting y plus the combined height of the titles, minus 40.
        scrollMin = both.y;
		scrollMax = scrollMin + bound.size.y - 40;
	}
}
