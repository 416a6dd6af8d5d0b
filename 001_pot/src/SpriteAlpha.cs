/*
 * Makes a sprite or text fade with its nearest ancestor that has a SpriteRenderer. Init records
 * the object's own colour, hides it at alpha 0 and finds that ancestor. doUpdate, run each frame,
 * copies the ancestor's alpha but never goes above the recorded alpha. Setting AlphaControl to
 * false pauses the copying, and resetColor restores the recorded colour.
 */
using UnityEngine;

public class SpriteAlpha : MonoBehaviour
{	
	[SerializeField]
	private SpriteRenderer selfSpriteRenderer = null;
	[SerializeField]
	private TextMesh selfTextMesh = null;
	
	[SerializeField]
	private SpriteRenderer parentSpriteRenderer = null;
	
	private Color self_color;
	private bool alpha_control = true;
	
	public bool AlphaControl { set{alpha_control = value;} }
	
	public void Init()
	{
		selfSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		if(selfSpriteRenderer != null)
		{
			self_color = new Color(selfSpriteRenderer.color.r, selfSpriteRenderer.color.g, selfSpriteRenderer.color.b, selfSpriteRenderer.color.a);
			selfSpriteRenderer.color = new Color(self_color.r, self_color.g, self_color.b, 0);
		}
		
		selfTextMesh = gameObject.GetComponent<TextMesh>();
		if(selfTextMesh != null)
		{
			// When the object has both a sprite and a text, self_color ends up holding the text's
			// colour.
			self_color = new Color(selfTextMesh.color.r, selfTextMesh.color.g, selfTextMesh.color.b, selfTextMesh.color.a);
			selfTextMesh.color = new Color(self_color.r, self_color.g, self_color.b, 0);
		}
		
		ChildUnifyChk(gameObject);
	}
	
	private void Start()
	{	
	}
	
	private void Update()
	{
		doUpdate();
	}
	
	public void doUpdate() {
		if(!alpha_control)	return;
		
		if(parentSpriteRenderer == null)	return;
		
		if(selfSpriteRenderer != null)
		{
			selfSpriteRenderer.color = new Color(selfSpriteRenderer.color.r, selfSpriteRenderer.color.g, selfSpriteRenderer.color.b, parentSpriteRenderer.color.a);
			// Example: with a recorded alpha of 0.5, a parent alpha of 0.3 gives 0.3, but a parent
			// alpha of 0.8 restores the full recorded colour at 0.5.
			if(self_color.a < parentSpriteRenderer.color.a)	selfSpriteRenderer.color = self_color;
		}
		
		if(selfTextMesh != null)
		{
			selfTextMesh.color = new Color(selfTextMesh.color.r, selfTextMesh.color.g, selfTextMesh.color.b, parentSpriteRenderer.color.a);
			if(self_color.a < parentSpriteRenderer.color.a)	selfTextMesh.color = self_color;
		}
	}
	
	public void resetColor() {
		if(selfSpriteRenderer != null)	selfSpriteRenderer.color = self_color;
		if(selfTextMesh != null)	selfTextMesh.color = self_color;
	}
	
	public void ChildUnifyChk(GameObject obj) {
		// An assigned parentSpriteRenderer skips the search. Reaching the root without finding a
		// renderer leaves it null, and doUpdate then does nothing.
		if(parentSpriteRenderer != null)	return;
		if(obj.transform.parent == null)	return;
		// 親にRendererがなかったら、親へさかのぼる。
		if(obj.transform.parent.gameObject.GetComponent<SpriteRenderer>() == null) {
			ChildUnifyChk(obj.transform.parent.gameObject);
			return;
		}
		// 親のいろを使うようにして終わるのだ。
		parentSpriteRenderer = obj.transform.parent.gameObject.GetComponent<SpriteRenderer>();
	}
}
