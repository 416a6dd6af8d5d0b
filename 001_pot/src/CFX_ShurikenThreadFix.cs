using UnityEngine;
using System.Collections;

// Shuriken's looping effects often desynch or start delayed as they're executed in a separate thread.
// This script is a temporary fix until the Shuriken team solves the issue.

public class CFX_ShurikenThreadFix : MonoBehaviour 
{	
	ParticleSystem[] systems;

	void OnEnable()
	{
		// Caching
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem ps in systems)
		{
			// Instantly stop any playing particles
			ps.enableEmission = false;
		}
		//Refire the lightning in the next frame, this syncs them
		StartCoroutine("WaitFrame");
	}

	IEnumerator WaitFrame()
	{
		yield return null;
		foreach (ParticleSystem ps in systems)
		{
			ps.enableEmission = true;
			// Play(true) restarts the children as well, so every cached system begins on the same
			// frame.
			ps.Play(true);
		}
	}
}
