using UnityEngine;

/// <summary>
/// Helpers for the objects of a screen: parenting, layers, colours and draw order. Init takes the
/// battle's screens: the game screen (the map and its units), the status screen, the screen that
/// covers both, an optional front screen and the map camera.
/// </summary>
public static class GameObjectCommon
{
	static GameObject gameScreen;
	static GameObject statusScreen;
	static GameObject allScreen;
	static GameObject frontScreen;
	static Camera mapCamera;

	public static void Init(GameObject game_screen, GameObject status_screen, GameObject all_screen, GameObject front_screen, Camera map_camera)
	{
		gameScreen		= game_screen;
		statusScreen	= status_screen;
		allScreen		= all_screen;
		frontScreen		= front_screen;
		mapCamera		= map_camera;
	}

	/// <summary>
	/// The camera of the screen that covers the whole battle.
	/// </summary>
	public static Camera allCamera
	{
		get { return allScreen.GetComponent<Camera>(); }
	}

	/// <summary>
	/// Puts obj under the game screen.
	/// </summary>
	public static void GameScreenParent(GameObject obj)
	{
		obj.transform.parent = gameScreen.transform;
	}

	/// <summary>
	/// Puts child under parent; its position, rotation and scale become relative to the parent.
	/// </summary>
	public static void ObjectParent(GameObject parent, GameObject child)
	{
		child.transform.SetParent(parent.transform, false);
	}

	/// <summary>
	/// Gives obj's children (not their children) the layer.
	/// </summary>
	public static void ChildLayerUnify(GameObject obj, int layer)
	{
		foreach (Transform child in obj.transform)
		{
			child.gameObject.layer = layer;
		}
	}

	/// <summary>
	/// Gives obj and everything under it the layer, so that one camera draws them all.
	/// </summary>
	public static void ChildLayerUnifyAll(GameObject obj, int layer)
	{
		obj.layer = layer;
		foreach (Transform child in obj.transform)
		{
			ChildLayerUnifyAll(child.gameObject, layer);
		}
	}

	/// <summary>
	/// Tints every sprite under obj, when there is an obj.
	/// </summary>
	public static void ChildSpriteColorUnifyChk(GameObject obj, Color color)
	{
		if (obj == null)
		{
			return;
		}
		foreach (SpriteRenderer r in obj.GetComponentsInChildren<SpriteRenderer>(true))
		{
			r.color = color;
		}
	}

	/// <summary>
	/// The z of a unit on the battle map at pos: the lower on the map, the nearer the camera; the
	/// top row of the map is at 0.
	/// </summary>
	public static float CharaDrawOrder(Vector3 pos)
	{
		return pos.y - CommonFunction.mapHeight;
	}

	/// <summary>
	/// The z of a unit of the home screen's party: the lower, the nearer the camera.
	/// </summary>
	public static float PartyUnitDrawOrder(Vector3 pos)
	{
		return pos.y * 0.01f;
	}
}
