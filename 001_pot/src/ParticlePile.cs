/*
 * Destroys its own GameObject once its serialized list is empty, either at start or after
 * destroyed entries are dropped from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticlePile : MonoBehaviour {

    [SerializeField]
    private List<GameObject> particleObject = new List<GameObject>();
	// Use this for initialization
	void Start () {
	    if( particleObject.Count<1 ){
            Destroy(gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () {
        foreach (GameObject obj in particleObject) {
            if(obj==null){
                // Break right after Remove, since changing the list ends the foreach; any further
                // nulls are removed one per frame.
                particleObject.Remove(obj);
                break;
            }
        }
        if( particleObject.Count<1 ){
            Destroy(gameObject);
        }

	}
}
