/*
 * Start gives the object a random orientation, each Euler angle drawn from 0 to 360 and scaled per
 * axis by rotation; Update then moves it along the local axis at speed units per second.
 */
using UnityEngine;

public class CFX3_Demo_Translate : MonoBehaviour 
{
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	public float speed = 30f;
	public bool gravity = false;
	
	Vector3 dir;
	
	
	// Use this for initialization
	void Start () 
	{
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
		dir.Scale(rotation);
		
		transform.localEulerAngles = dir;
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
