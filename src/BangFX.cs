using UnityEngine;

/// <summary>
/// A burst of particles, such as sparks or a shattering lance.
/// </summary>
public class BangFX : MonoBehaviour {

	public void Trigger() {
		GetComponent<ParticleSystem>().Play();
	}
}
