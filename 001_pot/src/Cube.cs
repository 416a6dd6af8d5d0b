/*
 * Adds one degree per frame to local Y and Z angles, so speed follows frame rate.
 */
using UnityEngine;

public class Cube : MonoBehaviour 
{
	void Update () 
	{
		Vector3 vector3 = transform.localEulerAngles;
		vector3.y = vector3.y + 1;
		vector3.z = vector3.z + 1;

		transform.localEulerAngles = vector3;
	}
}
