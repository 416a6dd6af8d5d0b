/*
 * Holds a comment label's text together with a separate integer Id.
 */
using UnityEngine;

public class multiCommentPanel : Control {
	[SerializeField]
	TextMesh comment;

	public int Id { get; set; }

	public string Comment 
	{ 
		get { return comment.text; }
		set { comment.text = value; }
	}
}
