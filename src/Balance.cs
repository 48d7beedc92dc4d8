using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Balance : MonoBehaviour {

    public Transform Chest;
    //Rigidbodies allowed to move
    public ConstantForce[] Forced;
	public List<Vector3> Forces = new List<Vector3>();
	//Rigidbodies Fixed from moving
    public Rigidbody[] Fixed;
    public List<RigidbodyConstraints> Fixes = new List<RigidbodyConstraints>();
	public List<Quaternion> FixedRots = new List<Quaternion>();
	//Joints to be destroyed
    public HingeJoint[] Jointed;
	//Springs to be destroyed
    public SpringJoint[] Springed;
	//Scripts
    public PlayerHealth Health;
    public GameManager Manager;
    public Controls Control;
    public BoneVisualizer Visualizer;
	//Levitation Force
    public ConstantForce Controller;
	//Sensitivity of Control
    public float Sensitivity = 1;
	//Is Player Holding ?
    public bool IsHolding = false;
	//Is Player Standing ?
    public bool IsStanding = false;
	//Is Player Thrown ?
    public bool IsThrown = false;
	//Is Player Flying ?
	public bool IsFlying = false;
	//Opponent's Tag (to check if your opponent has thrown you)
    public string OpponentTag;
	//Mask to check if the player is on the ground
    public LayerMask Mask;
	//Counter
    int Counter = 0;
	//To check if we're done
    bool CheckDone = false;
	void Start(){
		if(Manager == null)
			Manager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	/// <summary>
	/// Each physics step, while holding, this keeps the body upright with x torque. When footing is
	/// lost it saves and clears forces and constraints, then restores them on standing again. When
	/// holding ends it tears everything down once and deactivates this object.
	/// </summary>
	public void FixedUpdate(){
        //hit key space
        if(Input.GetKeyDown(KeyCode.Space)){
            // Pressing Space pauses the editor through Debug.Break.
            Debug.Break();
        }
		RaycastHit hit = new RaycastHit ();
		if (Physics.Raycast (transform.position, Vector3.down, out hit,1f,Mask )) {   	
			Debug.DrawLine (transform.position, hit.point, Color.red);
		}
		// The bone visualizer runs only while standing.
		if (Visualizer.enabled != IsStanding) {
			Visualizer.enabled = IsStanding;
		}
		if (IsHolding) {
			//If the player is holding
			Debug.DrawLine (transform.position+transform.TransformDirection(Vector3.forward*0.3f), transform.position+transform.TransformDirection(Vector3.back*0.3f), Color.red);
			Debug.DrawLine (Controller.transform.position + Controller.transform.TransformDirection (Vector3.forward * 0.3f), Controller.transform.position + Controller.transform.TransformDirection (Vector3.back * 0.3f), Color.red);
			Debug.DrawLine (new Vector3(transform.position.x, Chest.position.y, transform.position.z), Chest.position, Color.blue);
			Debug.DrawLine (new Vector3(transform.position.x, Chest.position.y + 0.5f, transform.position.z), new Vector3(transform.position.x, Chest.position.y - 0.5f, transform.position.z), Color.blue);
			Debug.DrawLine (transform.position, Chest.position, new Color (2.5f / Vector3.Distance (transform.position, Chest.position)*(2.5f / Vector3.Distance (transform.position, Chest.position)) - 1f, 0f, 1f));
			if (!IsThrown) {
				//Check == with the ground; if touching the ground then standing
				IsStanding = Physics.Raycast (transform.position, Vector3.down, 1.5f, Mask);
                Debug.DrawRay(transform.position, Vector3.down,Color.red);
			} else {
				//if thrown then not standing
				IsStanding = false;
			}
			//if you're not standing = you're thrown
			if (!IsStanding) {
				RaycastHit chestHit = new RaycastHit ();
				//Check == chest == down line with lenth of 1 if it hits an an opponent then being thrown
				if(Physics.Raycast (Chest.transform.position, Vector3.down, out chestHit, 1,Mask)){
					if(chestHit.transform.tag == OpponentTag){
						IsThrown = true;
						Debug.Log("IsThrown" + this.gameObject.name + this.gameObject.transform.parent.name);
					}	
				}else{
					IsThrown = false;
				}
				// IsStanding copies IsThrown here, so a thrown player takes the standing torque
				// branch.
				IsStanding = IsThrown;
			}
			if (IsStanding) {
				//Vertically Lock the player so he/she can stand
				if (Chest.position.z-transform.position.z>0.6f || Chest.position.z-transform.position.z<-0.6f || Chest.position.y-transform.position.y<-0.4f) {
					Controller.relativeTorque=new Vector3 (0, Controller.relativeTorque.y, Controller.relativeTorque.z);
				}
				//give torque to axis signed by the direction between the chest and transform
				Controller.relativeTorque=new Vector3 ((Chest.position.z - transform.position.z) * Sensitivity, Controller.relativeTorque.y, Controller.relativeTorque.z);
				//If the player is flying, unfix all forces and joints
				if(IsFlying){
					// Restores by taking entries from the front of Forces, Fixes and FixedRots.
					// They were saved in index order, and Fixes and FixedRots hold entries only
					// for indexes below Fixed.Length.
					while (Counter < Forced.Length) {
						Forced [Counter].force = Forces [0];
						Forces.RemoveAt (0);
						//if the pair exist
						if (Fixed.Length > Counter) {
							//unfix it
							Fixed [Counter].GetComponent<Rigidbody> ().constraints = Fixes [0];
							Fixed [Counter].transform.rotation = FixedRots [0];
							//remove it from memory
							Fixes.RemoveAt (0);
							FixedRots.RemoveAt (0);
						}	
						Counter++;
					}
					//if you're done
					if (Counter >= Forced.Length) {
						Counter = 0;
						IsFlying = false;
					}
				}
				//Visualize the "Ray" Lines only when standing ( mainly for developing purposes)
				if (Physics.Raycast (transform.position, Vector3.down, out hit,1f,Mask )) {   	
					Debug.DrawLine (transform.position, hit.point, Color.red);
				}
				Debug.DrawLine (new Vector3 (transform.position.x, Chest.position.y+0.5f, Chest.position.z + 2), new Vector3 (transform.position.x, Chest.position.y-0.5f, Chest.position.z + 2), Color.yellow);
				Debug.DrawLine (new Vector3 (transform.position.x, Chest.position.y, Chest.position.z + 1.5f), new Vector3 (transform.position.x, Chest.position.y, Chest.position.z + 2), Color.yellow);
				Debug.DrawLine (new Vector3 (transform.position.x, Chest.position.y+0.5f, Chest.position.z - 2), new Vector3 (transform.position.x, Chest.position.y-0.5f, Chest.position.z - 2), Color.yellow);
				Debug.DrawLine (new Vector3 (transform.position.x, Chest.position.y, Chest.position.z - 1.5f), new Vector3 (transform.position.x, Chest.position.y, Chest.position.z - 2), Color.yellow);
			} else {
				//If the player is not standing
				//Try to lock Vertically
				Controller.relativeTorque=new Vector3 (-Controller.GetComponent<Rigidbody>().angularVelocity.x, Controller.relativeTorque.y, Controller.relativeTorque.z);
				//Draw Lines for mainly debugging purposes
				Debug.DrawLine (Chest.position + Chest.TransformDirection (Vector3.back), Chest.position + Chest.TransformDirection (Vector3.forward), Color.yellow);
				Debug.DrawLine (Chest.position + Vector3.back, Chest.position + Vector3.forward, Color.yellow);
				Debug.DrawRay (Chest.position, Vector3.down, Color.yellow);
				//if not flying ( just thrown )
				if (!IsFlying) {
					//Fix all Colliders and forces and save it in memory to reuse them when required
					while (Counter < Forced.Length) {
						// Saves each original force, constraint and rotation in index order for
						// the later restore. It then zeroes the forces and frees the constraints.
						Forces.Insert (Counter, Forced [Counter].force);
						Forced [Counter].force = Vector3.zero;
						if (Fixed.Length > Counter) {
							Fixes.Insert (Counter, Fixed [Counter].constraints);
							FixedRots.Insert (Counter, Fixed [Counter].transform.rotation);
							Fixed [Counter].GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
						}	
						Counter++;
					}
					//if you're done then being flying and save memory
					if (Counter >= Forced.Length) {
						Counter = 0;
						IsFlying = true;
					}
				} 
			}
		}
		//if not holding
		if (!IsHolding) {
			//Do Loop once
			if (!CheckDone) {//and u're Done
				// Runs to the longest array, and each array is guarded by its own length. Forces
				// are zeroed, constraints freed, and joints and springs destroyed.
				while (Counter < Forced.Length || Counter < Fixed.Length || Counter < Jointed.Length || Counter<Springed.Length) {//unfix the left ones
					if(Forced.Length>Counter){
                        Forced[Counter].force = Vector3.zero;
					}
					if(Jointed.Length>Counter){
						Destroy (Jointed[Counter]);
					}
					if (Fixed.Length > Counter) {
						Fixed[Counter].GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
					}
					if(Springed.Length>Counter){
						Destroy (Springed[Counter]);
					}
					//and deactivate arm
					this.gameObject.SetActive(false);
					Control.enabled=false;
					if(Manager != null){
						// Health is zeroed only when a Manager exists and its Set flag is false.
						if(!Manager.Set){
							Health.Health=0;
						}
					}
					Counter++;
				}
			}
			//if you're done
			if (Counter >= Forced.Length && Counter >= Fixed.Length){
				Counter = 0;
				CheckDone = true;
			}
		}
	}
}
