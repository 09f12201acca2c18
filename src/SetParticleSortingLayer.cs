/*
 * At Start, assigns the configured sorting layer name to the renderer on this particle system's
 * object.
 */
using UnityEngine;

public class SetParticleSortingLayer : MonoBehaviour
{
	public string sortingLayerName;

	private void Start()
	{
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
	}
}
