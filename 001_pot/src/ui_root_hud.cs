using UnityEngine;

/// <summary>
/// HUD root component; its Start and Update currently do nothing.
/// </summary>
public class ui_root_hud : MonoBehaviour
{
	
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
