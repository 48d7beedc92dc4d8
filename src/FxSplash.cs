using UnityEngine;

//Handle Fx Bullet splash collision
public class FxSplash : MonoBehaviour

{

	private Rigidbody rb;
	public ParticleSystem Ps_Splash;
	public ParticleSystem Ps_Trail;
	private MeshRenderer mh;

	// Use this for initialization
	void Start ()
	{

		rb = GetComponent<Rigidbody>();
		mh = GetComponent<MeshRenderer>();
	}

	// What happens when we collide with an object
	void OnCollisionEnter (Collision collision)
	{

		// Hide the mesh only, so the particle systems keep playing.
		mh.enabled = false;
		Ps_Trail.Stop();
		Ps_Splash.Play();
		// The two-second delay lets the splash play before the object is destroyed.
		Invoke("DestroyFx",2f);
	}

	// Destroy Fx when collideed
	void DestroyFx()
	{

		Destroy(gameObject);
	}
}
