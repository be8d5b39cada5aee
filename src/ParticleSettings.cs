/*
 * Removes its own object on Awake when GameSettings has leaf particles turned off.
 */
using UnityEngine;

public class ParticleSettings : MonoBehaviour
{
	void Awake()
	{
		if (!GameSettings.Instance.leafParticles)
		{
			Destroy(gameObject);
		}
	}
}
