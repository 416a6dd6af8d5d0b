/*
 * Builds a stack of 24 rows under this object, each with a headerNum label and a tinted line,
 * where the label shows the negated draw order that GameObjectCommon gives for the row position.
 */
using UnityEngine;

public class qmap_text : MonoBehaviour {
    static Color[]setColors = {
        new Color(1,0,0,0.5f),
        new Color(0,1,0,0.5f),
        new Color(0,0,1,0.5f),
        new Color(1,1,0,0.5f),
        new Color(0,1,1,0.5f),
        new Color(1,0,1,0.5f),
        new Color(1,1,1,0.5f),
        new Color(0,0,0,0.5f)
    };
    [SerializeField]
    GameObject headerNumPrefab = null;

    [SerializeField]
    GameObject linePrefab = null;

	// Use this for initialization
	void Start () {
        Init();
	}

    void Init()
    {
        Vector3 pos = new Vector3(-1, 0, 0);
        for (int i = 0; i < 24; ++i )
        {
            //静的なdrawOrderを取得する
            float drawOrder = GameObjectCommon.CharaDrawOrder(pos);
            // The draw order is sampled before y is incremented, so the label placed at y = i + 1
            // shows the value for y = i, e.g. the first label sits at (-1,1) with the order of
            // (-1,0).
            pos.y += 1;

            var textObj = Instantiate(headerNumPrefab) as GameObject;
            var lineObj = Instantiate(linePrefab)as GameObject;
            var header = textObj.GetComponent<headerNum>();
            header.setValue((int)-drawOrder);

            //transformの設定
            textObj.transform.parent = transform;
            lineObj.transform.parent = transform;

            textObj.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            textObj.transform.localPosition = pos;
            lineObj.transform.localPosition = new Vector3(0,pos.y,-10);

            SpriteRenderer spr = lineObj.GetComponent<SpriteRenderer>();
            if (spr != null){
                // Colors repeat every eight rows, so row 8 reuses the red of row 0.
                spr.color = setColors[i%setColors.Length];
            }
        }
    }
}
