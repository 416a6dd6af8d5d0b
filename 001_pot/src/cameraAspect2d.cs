/*
 * Fits an orthographic camera to a fixed design area (size, 48×72 units by default) once, in
 * Awake. By default it letterboxes through the camera's viewport rect and sets the projection to
 * the design ratio. With noViewpot set it keeps the whole screen and grows the vertical extent
 * instead. BoundsToScreen maps world bounds to a pixel rect through the same camera.
 */
using UnityEngine;

public class cameraAspect2d : MonoBehaviour {
	[SerializeField]private bool		noViewpot = false;
	public Rect							orgPixcelRect;

	/// <summary>
	/// Zero means "not read yet"; both layouts fill it from the camera's aspect on first use and
	/// then keep it.
	/// </summary>
	private float						device_aspect = 0;

	[SerializeField] private Vector2	size = new Vector2( 48f, 72f );
	[SerializeField] private Vector2	center = new Vector2( 24f, 36f );

	void Awake() {
		if( noViewpot ){
			orthoLayout();
		}else{
			orthoLayoutViewport();
		}
	}

	void Start () {

	}

	//ビューポートを使わない場合

	private void orthoLayout(){

		Camera	cam = gameObject.GetComponent<Camera>();
		orgPixcelRect = cam.pixelRect;

		if( device_aspect == 0 ){
			device_aspect = cam.aspect;
		}

		// Design aspect: with the default 48×72 this is about 0.667.
		float		real_aspect = size.x / size.y;

		//比率固定
		//ビューポート
		Rect	rc = new Rect();

		//ビューポートのセンター
		Vector2 view_center = new Vector2(center.x / size.x, center.y / size.y );

		// Exact float comparison, so only an identical ratio takes the full-viewport branch.
		if( device_aspect == real_aspect ){		//ぴったり
			rc.width = 1.0f;
			rc.height = 1.0f;
			rc.center = view_center;
		}else

		if( device_aspect > real_aspect ){		// （高い）端末
			// Screen wider than the design: the width shrinks. For example, 0.75 gives 0.667 /
			// 0.75 ≈ 0.889 of the screen width.
			float scalewidth = real_aspect / device_aspect;

			rc.width = scalewidth;
			rc.height = 1.0f;
			rc.center = view_center;

		}else

		if( device_aspect < real_aspect ){		// (低い）端末（iPad）

			// Screen taller than the design: for example, 9:16 (0.5625) gives 0.5625 / 0.667 ≈
			// 0.844.
			float scalewidth = device_aspect / real_aspect;

			rc.width = 1.0f;
			rc.height = scalewidth;
			rc.center = view_center;

			// Grows the design height so the full width still fits: 72 / 0.844 ≈ 85.3, giving an
			// orthographic size of about 42.7. This changes the serialized field itself.
			size.y /= scalewidth;
		}

		// Orthographic size is half the vertical extent in world units.
		cam.orthographicSize = size.y/2;
		cam.aspect=device_aspect;
	}

	//---------------------------------
	//ビューポートを使う場合
	private void orthoLayoutViewport(){

		Camera	cam = gameObject.GetComponent<Camera>();
		orgPixcelRect = cam.pixelRect;

		if( device_aspect == 0 ){
			device_aspect = cam.aspect;
		}

		float		real_aspect = size.x / size.y;

		//比率固定
		//ビューポート
		Rect	rc = new Rect();

		//ビューポートのセンター
		Vector2 view_center = new Vector2(center.x / size.x, center.y / size.y);

		if( device_aspect == real_aspect ){		//ぴったり
			rc.width = 1.0f;
			rc.height = 1.0f;

			rc.center = view_center;
		}else
	
		if( device_aspect > real_aspect ){		// （高い）
			float scalewidth = real_aspect / device_aspect;

			rc.width = scalewidth;
			rc.height = 1.0f;

			rc.center = view_center;

		}else

		if( device_aspect < real_aspect ){		// (低い）（iPad）

			float scalewidth = device_aspect / real_aspect;

			rc.width = 1.0f;
			rc.height = scalewidth;

			rc.center = view_center;
		}

		cam.rect = rc;
		cam.orthographicSize = size.y/2;
		// Uses the design aspect, not the device aspect, so the projection matches the shrunken
		// rect computed above.
		cam.aspect=real_aspect;
	}

	// 2D指定矩形を画面上の座標に変換
	public Rect BoundsToScreen( Bounds bounds)
	{
		Camera	cam = gameObject.GetComponent<Camera>();
		Vector3 lb = cam.WorldToScreenPoint(bounds.min);
		Vector3 tr = cam.WorldToScreenPoint(bounds.max);
		// Width and height come from the screen positions of the min and max corners.
		return new Rect( lb.x, lb.y, tr.x -lb.x, tr.y-lb.y);
	}
}
