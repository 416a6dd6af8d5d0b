using UnityEngine;

public class ParticleSortingLayer : MonoBehaviour {
    ParticleSystem ps = new ParticleSystem();
	// Use this for initialization
	void Start () {
        gameObject.GetComponent<ParticleSystem>().renderer.sortingLayerName  = "default";
        ps = gameObject.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
        // The whole GameObject is destroyed as soon as the system stops emitting and has no live
        // particles.
        if (!ps.IsAlive()) {
            Destroy(gameObject);
        }
	}
}
