/*
 * Each frame sizes a fill bar to its collider width times value clamped to 0..1, puts an optional
 * end cap at the fill's tip, and, when both gauge and end are set, snaps end to gauge's right
 * edge.
 */
using UnityEngine;

public class HpGauge : MonoBehaviour 
{
	public GameObject		barGageTarget;
	public SpriteRenderer	barGageEnd;

	public float	value = 1.0f;
	[SerializeField] SpriteRenderer gauge;
    [SerializeField] SpriteRenderer end;

	public HpGauge() 
	{

	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

		endset();		
	}

	void endset(){
		Vector2		baseSize = gameObject.GetComponent<BoxCollider2D>().size;
		Vector3		scale = barGageTarget.transform.localScale;
		
		scale.x = baseSize.x * Mathf.Clamp(value, 0.0f, 1.0f);
		scale.y = baseSize.y;
		barGageTarget.transform.localScale = scale;
		if(barGageEnd != null) {
			barGageEnd.transform.localPosition = new Vector3(scale.x, 0, 0);
			barGageEnd.transform.localScale = new Vector3(baseSize.y, baseSize.y, 1);
		}
		
		//ゲージの右端に埋めこむ
		if (gauge == null || end == null) return;
		Vector3 pos = end.transform.localPosition;
		// Uses the sprite's rendered bounds width, so it follows any scaling applied to gauge.
		pos.x = gauge.transform.localPosition.x + gauge.bounds.size.x;
		end.transform.localPosition = pos;
	}

}
