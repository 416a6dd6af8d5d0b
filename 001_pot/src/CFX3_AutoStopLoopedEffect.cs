using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class CFX3_AutoStopLoopedEffect : MonoBehaviour {

	public float effectDuration = 2.5f;
	private float d;

	void OnEnable()
	{
		// The countdown restarts on each enable, so reused objects stop again after the full
		// duration.
		d = effectDuration;
	}

	void Update(){
		
		//Инициализировать Duration, когда эффект активен.
		//По истечении Duration, деактивируем Демо_Перевод если оно есть.
		//Запускаем эффект остаиовить при этом
		if (d > 0)
		{
			d -= Time.deltaTime;

			// d is now at or below zero, so the outer check fails from here on and the stop runs
			// once per enable.
			if (d <= 0) {

				particleSystem.Stop(true);

				var translate = gameObject.GetComponent<CFX3_Demo_Translate>();

				if (translate != null) {
					translate.enabled = false;
				}

			}
		}
		
	}
}
