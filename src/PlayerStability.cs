using UnityEngine;

/// <summary>
/// PID-style loop that turns drift of x away from its start value into torque about the x axis.
/// </summary>
public class PlayerStability : MonoBehaviour {
	public float error = 0f;//error term
	float previousError = 0f;
	float proportional = 0f;
	float Derivative = 0f;
	float integral = 0f;
	public float presentCoefficient;
	public float pastCoefficient;
	public float futureCoefficient;
	public float force;
	float sum = 0f;
	Rigidbody rigidBody;
	float startX;
	// Use this for initialization
	void Start(){
		startX = this.transform.position.x;
		Initialization ();
	}
	void Initialization(){
		integral = 0f;
		error = 0f;
		previousError = 0f;
		rigidBody = transform.GetComponent<Rigidbody> ();
	}
	void FixedUpdate(){
		float CurrentX = transform.position.x;
		error = startX - CurrentX;
		proportional = presentCoefficient * error;
		Derivative = pastCoefficient * (error - previousError);
		previousError = error;
		// Initialization does not reset sum. The integral term keeps growing from every step since
		// this object started.
		sum += error;
		integral = futureCoefficient * sum;
		force = proportional + Derivative + integral;
		rigidBody.AddTorque (Vector3.right*force,ForceMode.Force);
	}
}
