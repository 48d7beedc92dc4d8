/*
 * Sets up a spawned blood decal: it gets a random brightness and a size to match, and it is moved
 * under the ParticleCollector object. Each physics step then dims the _EmisColor alpha and red
 * until the alpha falls below 0.05, when the decal is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class BloodFade : MonoBehaviour {

	private float ColorBright;

	public void Awake() {
		ColorBright = Random.Range(0.7f, 1f);
		
		transform.SetParent(GameObject.FindGameObjectWithTag("ParticleCollector").transform);
		var color = GetComponent<Renderer>().material.GetColor("_EmisColor");
		color.r = ColorBright;
		GetComponent<Renderer>().material.SetColor("_EmisColor", color);
		var scale = transform.localScale;
		// Size follows brightness: 0.7 to 1 gives x and z scale from 0.1 to about 0.143.
		scale.x = ColorBright / 7;
		scale.z = ColorBright / 7;
		transform.localScale = scale;
	}

	public void FixedUpdate() {
		var fade = GetComponent<Renderer>().material.GetColor("_EmisColor");
		fade.a = fade.a - 0.0025f;
		fade.r = fade.r - 0.0015f;
		GetComponent<Renderer>().material.SetColor("_EmisColor", fade);
		// If alpha starts at 1, it drops below 0.05 after 381 steps.
		if(GetComponent<Renderer>().material.GetColor("_EmisColor").a < 0.05f) {
			Destroy(gameObject);
		}
	}
}
