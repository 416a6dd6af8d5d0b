using UnityEngine;

/// <summary>
/// Makes the effects of the "EFFECTS" asset bundle, which RuntimeData loads at start: effect
/// effect_id in its variant (the attribute of what it shows, 1 for the plain one), placed at pos
/// under parent. An effect ends itself once its particles have died out (EffectSelf), as its
/// callers leave it to (the class change's result waits for it to be gone).
/// </summary>
public static class EffectManager
{
	public static GameObject createEffect(int effect_id, int variant, Vector3 pos, Quaternion rot, Transform parent)
	{
		string name = string.Format("effect_{0:000}_{1}", effect_id, variant);
		GameObject prefab = RuntimeData.GetBundle("EFFECTS").Load(name, typeof(GameObject)) as GameObject;
		if (prefab == null)
		{
			Logger.Log(string.Format("createEffect({0}):not found", name));
			return null;
		}
		GameObject effect = (GameObject)Object.Instantiate(prefab);
		effect.transform.SetParent(parent, false);
		effect.transform.localPosition = pos;
		effect.transform.localRotation = rot;
		effect.AddComponent<EffectSelf>();
		return effect;
	}
}
