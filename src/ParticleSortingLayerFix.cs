using UnityEngine;

public class ParticleSortingLayerFix : MonoBehaviour
{
		public int particleSortingOrder;
		public string particleSortingLayerName;

		// Use this for initialization
		void Start ()
		{
				// Puts the particles on the given layer and order, once at start.
				particleSystem.renderer.sortingLayerName = particleSortingLayerName;
				particleSystem.renderer.sortingOrder = particleSortingOrder;
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
