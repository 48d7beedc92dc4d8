/*
 * On each particle collision, may spawn a blood mark at the emitter's first particle x and z, at
 * height 0.12, with a random yaw.
 */
using UnityEngine;

public class BloodMark : MonoBehaviour {

	public GameObject Prefab;
	public int Spawn;
	public int SpawnRange = 10;

	void Start () {
	
	}
	
	public void OnParticleCollision(GameObject other) {
		// The int upper bound is excluded, so with 10 the chance is 1 in 20.
		Spawn = Random.Range(-SpawnRange, SpawnRange);

		if(Spawn == 0) {
			var position = new Vector3(other.GetComponent<ParticleEmitter>().particles[0].position.x, 0.12f, other.GetComponent<ParticleEmitter>().particles[0].position.z);
			Instantiate(Prefab, position, Quaternion.Euler(0, Random.Range(-180, 180), 0));
		}
	}
}
