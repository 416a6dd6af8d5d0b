using UnityEngine;

/// <summary>
/// Put on an effect made at run time (ui_root's tap effect, EffectManager's effects): the effect
/// removes itself once its particles have died out.
/// </summary>
public class EffectSelf : MonoBehaviour
{
	void Update()
	{
		ParticleSystem particles = GetComponent<ParticleSystem>();
		if (particles == null || !particles.IsAlive())
		{
			Destroy(gameObject);
		}
	}
}
