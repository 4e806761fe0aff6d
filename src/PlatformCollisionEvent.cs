/*
 * Counts a hit on the star counter whenever an object tagged Mirror collides with this one.
 */
using UnityEngine;

public class PlatformCollisionEvent : MonoBehaviour
{
	[SerializeField]
	private StarCounter _starCounter;

	private void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.CompareTag("Mirror"))
			_starCounter.PlatformCol();
	}
}
