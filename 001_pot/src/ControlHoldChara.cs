using UnityEngine;
using Calrivio.peripheral;

/// <summary>
/// The one thing that the finger holds over the battle map (NowHoldChara): it follows the finger
/// until the finger lets go (ReleaseFunc hands it to MainHold.onRelease) or it is dropped where it
/// is (Drop, as when a cut-in starts).
/// </summary>
public class ControlHoldChara {
	private MainHold		main_hold;
	private HoldCharaPrefab	now_hold_chara;
	private bool			dropped;

	public ControlHoldChara( MainHold main_hold ) {
		this.main_hold	= main_hold;
	}

	public int HoldCharaCount {
		get { return now_hold_chara != null ? 1 : 0; }
	}

	public HoldCharaPrefab NowHoldChara {
		get { return now_hold_chara; }
	}

	public void Add( HoldCharaPrefab hcp ) {
		HoldCharaPrefabDel();
		now_hold_chara	= hcp;
		dropped			= false;
		follow();
	}

	public void Drop() {
		dropped	= true;
	}

	private void follow() {
		Touch touch			= Touch.Instance;
		MapCamera camera	= MainUpdate.Instance.mapCameraScript;
		if( touch == null || camera == null || dropped ) {
			return;
		}
		now_hold_chara.screenPosition	= touch.getPosition( 0 );
		now_hold_chara.position			= camera.ScreenToWorld( now_hold_chara.screenPosition );
		now_hold_chara.transform.position	= new Vector3( now_hold_chara.position.x, now_hold_chara.position.y, -20f );
	}

	public void doUpdate() {
		if( now_hold_chara == null ) {
			return;
		}
		follow();
		now_hold_chara.doUpdateSprite();
	}

	public void ReleaseFunc() {
		if( now_hold_chara == null ) {
			return;
		}
		follow();
		if( main_hold.onRelease != null ) {
			main_hold.onRelease( now_hold_chara );
		}
	}

	public void HoldCharaPrefabDel() {
		if( now_hold_chara != null ) {
			Object.Destroy( now_hold_chara.gameObject );
			now_hold_chara	= null;
		}
	}
}
