/*
 * Kills the ship when a collider on layer 9, the same layer Beacon checks, enters this trigger.
 */
using UnityEngine;

public class Killzone:MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == 9)
		{
			Ship.INSTANCE.Kill();
		}
	}
}
