/*
 * Each frame sizes a bar to part of its collider: X scale is the collider width times value
 * clamped to 0..1, Y scale is the collider height, and an optional end cap follows the tip.
 */
using UnityEngine;

public class BarGage : MonoBehaviour 
{
	public	GameObject		barGageTarget;
	public	SpriteRenderer	barGageEnd;
	public SpriteRenderer barGageTargetSpritRenderer;			// 追加
	
	public float	value = 1.0f;

	public BarGage() 
	{

	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector2		baseSize = gameObject.GetComponent<BoxCollider2D>().size;
		Vector3		scale = barGageTarget.transform.localScale;

		scale.x = baseSize.x * Mathf.Clamp(value, 0.0f, 1.0f);
		scale.y = baseSize.y;
		barGageTarget.transform.localScale = scale;
		if(barGageEnd != null) {
			// The cap sits 0.1 units left of the fill's tip, so a width of 4 and a value of 0.5
			// put it at x 1.9.
			barGageEnd.transform.localPosition = new Vector3(scale.x - 0.1f, 0, 0);
			barGageEnd.transform.localScale = new Vector3(baseSize.y, baseSize.y, 1);
		}
		
	}
	
	// 色を変更
	public void SetColor(Color value)
	{
		if(barGageTargetSpritRenderer == null)
			return;
		
		barGageTargetSpritRenderer.color = value;
	}
}
