using UnityEngine;
using System.Collections;

/// <summary>
/// Shuriken particles thread fix - used to solve the rendering problem caused by the Shuriken system being multithreaded.
/// This script will disable the particles systems when the effect is first instantiated, and wait a frame
/// before enabling them and playing them back. This will force the initial emitter delay to be 0, thus preventing ini-
/// tial position issues when using the 'World' simulation space.
/// </summary>
public class CFX_ShurikenThreadFix : MonoBehaviour
{
    private ParticleSystem[] systems;

    void OnEnable()
    {
        // Cached so the coroutine re-enables the same systems it turned off.
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in systems)
            ps.enableEmission = false;
		StartCoroutine("WaitFrame");
    }
	
	IEnumerator WaitFrame()
	{
		// Waiting one frame before replaying keeps the first particles at the current position in
		// World simulation space.
		yield return null;
        foreach (ParticleSystem ps in systems)
		{
            ps.enableEmission = true;
			// Play(true) restarts child systems as well.
			ps.Play(true);
		}
	}
}
