/*
 * At Start, sets the camera's viewport rect to cover a world-space box. The box is a
 * BoxCollider2D's size and offset plus the collider object's position, or a 72×48 box at the
 * origin when no collider is set. Positions are mapped against a 72×48 design area held at 3:2.
 * virticalSizeAdj separately rescales the orthographic size from the main camera's aspect.
 */
using UnityEngine;

public class cameraViewport : MonoBehaviour {

	public BoxCollider2D	viewportBox = null;

	void Start () {

		if( viewportBox != null ){

			Rect	rc = new Rect();
			rc.width	= viewportBox.size.x;
			rc.height	= viewportBox.size.y;

			// The collider's offset plus its object's position gives the box centre in world
			// space.
			rc.center	= new Vector2( viewportBox.center.x + viewportBox.gameObject.transform.position.x,viewportBox.center.y + viewportBox.gameObject.transform.position.y);

			fitToRect( rc );

		}else{
			Rect	rc = new Rect();
			rc.width	= 72f;
			rc.height	= 48f;
			rc.center	= Vector2.zero;

			fitToRect( rc );

		}
	}

	public void virticalSizeAdj(){
		Camera	cam = gameObject.GetComponent<Camera>();
		Camera	camMain = Camera.main;

		// 比率固定緯度を合わせる
		if (cam.isOrthoGraphic) {
			// Capped at 1.5, so the rate below is never less than about 1.111. Example: aspect
			// 1.333 gives 1.667 / 1.333 = 1.25.
			float device_aspect = camMain.aspect;

			if( device_aspect > 1.5f){
				device_aspect = 1.5f;
			}

			float	scaled_rate = ( 5.0f/3.0f ) / device_aspect;

			float	check = cam.orthographicSize;
			check *= scaled_rate;	// 左右を見る時はこの値を戻す事=scaledSizeX

			// Multiplies the current size, so every call scales it again.
			cam.orthographicSize = check;
		}
	}

	// ビューポートのスケールを调整
	private void fitToRect(Rect layoutBox)
	{
		// device_aspect is capped at 1.5 and device_aspect2 is floored at 1.5. A wider screen
		// therefore widens the horizontal extent (72 / scaled_rate2), and a narrower one raises
		// the vertical extent (48 × scaled_rate).
		const float  aspect_static = 3.0f/2.0f;		//縦幅固定

		Camera	cam = gameObject.GetComponent<Camera>();
		float device_aspect = (float)cam.pixelWidth / (float)cam.pixelHeight;
		float device_aspect2 = device_aspect;

		if( device_aspect > aspect_static  ){
			device_aspect = aspect_static;
		}

		if( device_aspect2 < aspect_static  ){
			device_aspect2 = aspect_static;
		}

		// 比率固定緯度を合わせる
		float	scaled_rate = aspect_static / device_aspect;

		// 比率固定経度を合わせる
		float	scaled_rate2 = aspect_static / device_aspect2;

		Vector2	box_size = new Vector2( layoutBox.width, layoutBox.height );
		Vector2	box_pos = layoutBox.center;

		// The centre moves from world units to 0–1 viewport units, with world 0 at 0.5. Example:
		// on a 16:9 screen the horizontal extent is 72 × 1.778 / 1.5 ≈ 85.3.
		box_pos.x = Mathf.Clamp( (box_pos.x / ( 72f / scaled_rate2) + 0.5f) , 0.0f, 1.0f );
		box_pos.y = Mathf.Clamp( (box_pos.y / ( 48f * scaled_rate ) + 0.5f), 0.0f, 1.0f );

		// Continuing the 16:9 example: a 72-wide box gives 72 / 85.3 ≈ 0.844 of the width and full
		// height. On 4:3 the vertical extent is 54, so a 48-high box gives 0.889.
		box_size.x = Mathf.Clamp( box_size.x / ( 72f / scaled_rate2 ), 0.0f, 1.0f );
		box_size.y = Mathf.Clamp( box_size.y / ( 48f * scaled_rate ), 0.0f, 1.0f );

		Rect rc = cam.rect;
		rc.height = box_size.y;
		rc.width = box_size.x;

		rc.center = box_pos;
		cam.rect = rc;
	}

	void Update () {
	}

}
