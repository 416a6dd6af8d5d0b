using UnityEngine;
using Calrivio;
using Calrivio.peripheral;

/// <summary>
/// The camera of the battle map. It shows ViewSize of the map (the whole map when it is smaller)
/// and can scroll over the rest: the finger drags it while isMapScroll is on and no control holds
/// the finger (Focus). At the start it looks from the far end of the map back to where it stood.
/// ViewChange shows the whole map and back.
/// </summary>
public class MapCamera : MonoBehaviour {
	private const float	SURROUNDINGS_SPEED	= 4f;

	public bool		isMapScroll	= true;
	private bool	focus;
	private Camera	map_camera;
	private Vector3	base_pos;
	private Vector2	scroll_range;
	private float	view_size;
	private float	all_view_size;
	private bool	all_view;
	private Vector2	last_touch;

	private Camera cam {
		get {
			if( map_camera == null ) {
				map_camera	= GetComponent<Camera>();
			}
			return map_camera;
		}
	}

	public bool Focus {
		set { focus = value; }
	}

	public float OrthographicViewSize {
		get { return cam.orthographicSize; }
		set { cam.orthographicSize = value; }
	}

	public void InitCameraSize( ResMap.MapAttribute attribute, Camera camera, bool show_all ) {
		map_camera		= camera;
		Vector2 map_size	= new Vector2( attribute.Width, attribute.Height ) * attribute.GridSize / ResMap.PIXELS_PER_UNIT;
		Vector2 view	= attribute.ViewSize / ResMap.PIXELS_PER_UNIT;
		if( view.x <= 0f || view.y <= 0f ) {
			view	= map_size;
		}
		base_pos		= camera.transform.position;
		scroll_range	= new Vector2( Mathf.Max( 0f, map_size.x - view.x ), Mathf.Max( 0f, map_size.y - view.y ) );
		view_size		= view.y / 2f;
		all_view_size	= Mathf.Max( map_size.y, map_size.x / view.x * view.y ) / 2f;
		all_view		= show_all;
		camera.orthographicSize	= all_view ? all_view_size : view_size;
	}

	/// <summary>
	/// A point of the screen on the map.
	/// </summary>
	public Vector3 ScreenToWorld( Vector2 screen ) {
		return cam.ScreenToWorldPoint( new Vector3( screen.x, screen.y, 0f ) );
	}

	/// <summary>
	/// How large a unit held by the finger is drawn by that camera, to look as large as on the map.
	/// </summary>
	public float holdCharaScale( Camera camera ) {
		return camera.orthographicSize / cam.orthographicSize;
	}

	private void moveTo( Vector3 pos ) {
		pos.x	= Mathf.Clamp( pos.x, base_pos.x, base_pos.x + scroll_range.x );
		pos.y	= Mathf.Clamp( pos.y, base_pos.y - scroll_range.y, base_pos.y );
		pos.z	= base_pos.z;
		transform.position	= pos;
	}

	public void ScrollUpdate() {
		Touch touch	= Touch.Instance;
		if( touch == null ) {
			return;
		}
		Vector2 now	= touch.getPosition( 0 );
		if( touch.isMoved( 0 ) && isMapScroll && !focus && !all_view ) {
			Vector2 dif	= now - last_touch;
			moveTo( transform.position - new Vector3( dif.x, dif.y, 0f ) );
		}
		last_touch	= now;
	}

	/// <summary>
	/// The look round at the start begins at the far end of the map.
	/// </summary>
	public void SurroundingsStart() {
		moveTo( base_pos + new Vector3( scroll_range.x, -scroll_range.y, 0f ) );
	}

	public void SurroundingsUpdate() {
		moveTo( Vector3.MoveTowards( transform.position, base_pos, SURROUNDINGS_SPEED * Time.deltaTime ) );
	}

	public void ViewChange() {
		all_view	= !all_view;
		cam.orthographicSize	= all_view ? all_view_size : view_size;
		if( all_view ) {
			moveTo( base_pos );
		}
	}
}
