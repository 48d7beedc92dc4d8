/*
 * Drives one fighter ragdoll relative to its opponent's chest. Each physics step, FixedUpdate
 * first resets the constant forces on chest, legs and feet. It then runs the punch and step
 * routines while a key or an on-screen button flag is held. Steps alternate feet at most every 0.2
 * s by loosening one foot spring and pushing that foot. The punch drives four hinge motors and
 * pushes both fists at the opponent. ActionLimiter caps how long a punch lasts before the arm is
 * driven back. Update clears the button flags while GameManager.should_punch_stop is set and
 * handles key releases.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
	[System.Serializable]
	public class Controls : MonoBehaviour {
		
		public Rigidbody Chest;
		public Rigidbody LegsRoot;
		public Balance LegsBalance;
		public Rigidbody Primary;
		public Rigidbody Primary_up;
		public Rigidbody Primary2;
		public Rigidbody Primary2_up;
		public Rigidbody leftFoot;
		public Rigidbody rightFoot;
		public SpringJoint leftSpring;
		public SpringJoint rightSpring;
		/// <summary>
		/// If left empty, Start finds it by the other player's object name.
		/// </summary>
		public Rigidbody OpponentChest;

        
		/* sliders */
		public float Strength = 0f;
		public float ChestStartingForce = 0f;
		/* sliders end */
		public float ActionLimiter = 0f;
		public KeyCode ForwardsKey;
		public KeyCode BackwardsKey;
		public KeyCode PrimaryActionKey;
		public KeyCode SecondaryActionKey;

		/// <summary>
		/// Hinges are cached in Start from the four arm bodies. Any of them may be null, and the
		/// motor code checks for that before each assignment.
		/// </summary>
		private HingeJoint PrimaryHing;
		private HingeJoint Primary_upHing;
		private HingeJoint Primary2Hing;
		private HingeJoint Primary2_upHing;
		/// <summary>
		/// Set by the on-screen button handlers at the end of the class and treated like held keys
		/// in FixedUpdate.
		/// </summary>
		private bool primaryActionEnable = false;
		private bool ForwardsEnable = false;
		private bool BackwardsEnable = false;

		public float speed1 = -300f;
		public float speed2 = 500f;
		public float force1 = 1000f;
		public float force2 = 1000f;
		public float speedUp1 = 800f;
		public float speedUp2 = -500f;
		public float forceUp1 = 8000f;
		public float forceUp2 = 10000f;
		/// <summary>
		/// JointMotor is a struct, so each call fills these copies and assigns them to the hinge
		/// again; changing a field alone would not reach the joint.
		/// </summary>
		JointMotor motor = new JointMotor();
		JointMotor motorUp = new JointMotor();
		JointMotor motor1 = new JointMotor();
		JointMotor motor1Up = new JointMotor();
		
		public void Start () {
			
			// The other player must be a root object named RightPlayer or LeftPlayer with its
			// chest Rigidbody at child index 3. Any other name leaves OpponentChest null.
			if(OpponentChest == null) {
				Debug.Log("Opponent is null");
				if(name == "LeftPlayer") {
					OpponentChest = GameObject.Find("RightPlayer").transform.GetChild(3).GetComponent<Rigidbody>();
				}
				else if(name == "RightPlayer") {
					OpponentChest = GameObject.Find("LeftPlayer").transform.GetChild(3).GetComponent<Rigidbody>();
				}
			}

			PrimaryHing = Primary.GetComponent<HingeJoint>();
			Primary_upHing = Primary_up.GetComponent<HingeJoint>();
			Primary2Hing = Primary2.GetComponent<HingeJoint>();
			Primary2_upHing = Primary2_up.GetComponent<HingeJoint>();
			
			// FixedUpdate writes this value back into the chest's constant force z on every step.
			ChestStartingForce = Chest.GetComponent<ConstantForce>().force.z;
		}

		bool is_invoked = false;

		/// <summary>
		/// Parity picks the next foot, and the time of the last step spaces the steps. Both are
		/// shared by Forwards and Backwards, so changing direction keeps the alternation and the
		/// 0.2 s spacing.
		/// </summary>
		int stepCount = 0;
		float stepTimer = 0;

		public void FixedUpdate () {
			
			// Resetting the z forces before the input checks means that a foot push set by
			// Forwards or Backwards lasts only one physics step.
			Vector3 chestForce = Chest.GetComponent<ConstantForce>().force;
			chestForce.z = ChestStartingForce;
			Chest.GetComponent<ConstantForce>().force = chestForce;
			
			Vector3 legsForce = LegsRoot.GetComponent<ConstantForce>().force;
			legsForce.z = 0;
			LegsRoot.GetComponent<ConstantForce>().force = legsForce;
			
			// The red channel is 1/d² − 1, so it is positive only when the fist is within 1 unit
			// of the chest: d = 0.5 gives 3.
			Debug.DrawLine(Primary.position, Chest.position, new Color((1f / Vector3.Distance(Primary.position, Chest.position) * (1f / Vector3.Distance(Primary.position, Chest.position))) - 1f, 0, 1));
			Debug.DrawLine(Primary2.position, Chest.position, new Color((1f / Vector3.Distance(Primary2.position, Chest.position) * (1f / Vector3.Distance(Primary2.position, Chest.position))) - 1f, 0, 1));
			
			Vector3 leftFootForce = leftFoot.GetComponent<ConstantForce>().force;
			leftFootForce.z = 0;
			leftFoot.GetComponent<ConstantForce>().force = leftFootForce;
			
			Vector3 rightFootForce = rightFoot.GetComponent<ConstantForce>().force;
			rightFootForce.z = 0;
			rightFoot.GetComponent<ConstantForce>().force = rightFootForce;
			
			// Input is polled here rather than in Update, so a held key or flag acts once per
			// physics step.
			if (Input.GetKey(PrimaryActionKey) || primaryActionEnable == true) {
                PrimaryActionButton();
			}
			
			if ((Input.GetKey(ForwardsKey) || ForwardsEnable == true)) {
				Forwards();
			}
			
			if ((Input.GetKey(BackwardsKey) || BackwardsEnable == true)) {
				Backwards();
			}
		}

		void prim_false () {
			is_invoked = false;
			primaryActionEnable = false;
            PrimaryActionUp();
		}

		public void Update() {
			// Only the on-screen flags are cleared; held keys still act in FixedUpdate.
			if (GameManager.should_punch_stop) {
				primaryActionEnable = false;
				BackwardsEnable = false;
				ForwardsEnable = false;
			}

			// On-screen release does the same through PrimaryActionButtonUp.
			if (Input.GetKeyUp(PrimaryActionKey)) {
				ActionLimiter = 0f;
				PrimaryActionUp();
			}

			if (Input.GetKeyDown(SecondaryActionKey)) {
				SecondaryAction();
			}

		}
		
		public void Backwards() {
			// Does nothing unless the Balance component reports the legs standing.
			if (LegsBalance.IsStanding) {
				// Even stepCount moves the left foot and odd moves the right. The stepping foot's
				// spring is loosened to 3–4 units, the other is locked at 0, and the stepping foot
				// gets a z push of −10 × Strength.
				if (Time.time - stepTimer > 0.2f) {
					if (stepCount % 2 == 0) {
						rightSpring.minDistance = 0;
						rightSpring.maxDistance = 0;
						leftSpring.minDistance = 3;
						leftSpring.maxDistance = 4;
						Vector3 leftFootForce = leftFoot.GetComponent<ConstantForce>().force;
						leftFootForce.z = -Strength * 10;
						leftFoot.GetComponent<ConstantForce>().force = leftFootForce;
					}
					else {
						leftSpring.minDistance = 0;
						leftSpring.maxDistance = 0;
						rightSpring.minDistance = 3;
						rightSpring.maxDistance = 4;
						Vector3 rightFootForce = rightFoot.GetComponent<ConstantForce>().force;
						rightFootForce.z = -Strength * 10;
						rightFoot.GetComponent<ConstantForce>().force = rightFootForce;
					}
					stepCount++;
					stepTimer = Time.time;
				}
				
				// Pushes chest and legs along the line from Primary to the opponent's chest with
				// magnitude Strength, on every call and not only on step calls.
				Chest.AddForce((OpponentChest.transform.position - Primary.transform.position).normalized * (Strength)); 
				LegsRoot.AddForce((OpponentChest.transform.position - Primary.transform.position).normalized * (Strength)); 
				
				Debug.DrawRay(Primary.position, -(OpponentChest.transform.position - Primary.transform.position).normalized * 1, Color.green);
				Debug.DrawRay(Primary2.position, -(OpponentChest.transform.position - Primary2.transform.position).normalized * 1, Color.green);
			}
		}
		
		/// <summary>
		/// Mirror of Backwards, but the stepping foot gets a larger push (15× Strength against
		/// 10× going back), and the step spring is fixed at 4.
		/// </summary>
		public void Forwards() {
			if (LegsBalance.IsStanding) {
				if (Time.time - stepTimer > 0.2f) {
					if (stepCount % 2 == 0) {
						rightSpring.minDistance = 0;
						rightSpring.maxDistance = 0;
						leftSpring.minDistance = 4;
						leftSpring.maxDistance = 4;
						Vector3 leftFootForce = leftFoot.GetComponent<ConstantForce>().force;
						leftFootForce.z = Strength * 15;
						leftFoot.GetComponent<ConstantForce>().force = leftFootForce;
					}
					else {
						leftSpring.minDistance = 0;
						leftSpring.maxDistance = 0;
						rightSpring.minDistance = 4;
						rightSpring.maxDistance = 4;
						Vector3 rightFootForce = rightFoot.GetComponent<ConstantForce>().force;
						rightFootForce.z = Strength * 15;
						rightFoot.GetComponent<ConstantForce>().force = rightFootForce;
					}
					stepCount++;
					stepTimer = Time.time;
				}
				
				// Pushes the body away from the opponent's chest, the opposite of Backwards.
				Chest.AddForce(-(OpponentChest.transform.position - Primary.transform.position).normalized * (Strength));
				LegsRoot.AddForce(-(OpponentChest.transform.position - Primary.transform.position).normalized * (Strength));
				
				Debug.DrawRay(Primary.position, (OpponentChest.transform.position - Primary.transform.position).normalized * 1, Color.green);
				Debug.DrawRay(Primary2.position, (OpponentChest.transform.position - Primary2.transform.position).normalized * 1, Color.green);
			}
		}

        
        /// <summary>
        /// While ActionLimiter is below 1, pulls both fists toward the opponent's chest with force
        /// 200, pushes the chest back with 100 and sets the four hinge motors to punch velocities.
        /// From 1 on it calls PrimaryActionUp instead.
        /// </summary>
        public void PrimaryAction() {
			
			if(ActionLimiter < 1f)
			{
				Primary.AddForce((OpponentChest.transform.position - Primary.transform.position).normalized * 200);
                // The velocity is negated, so the default speed1 of −300 gives +300.
                motor.targetVelocity = -speed1;
                motor.force = force1;
                if (PrimaryHing != null)
                    PrimaryHing.motor = motor;
                motorUp.targetVelocity = speedUp1;
                motorUp.force = forceUp1;
                if (Primary_upHing != null)
                    Primary_upHing.motor = motorUp;
                motor1.targetVelocity = -speed1;
                motor1.force = force1;
                if (Primary2Hing != null)
                    Primary2Hing.motor = motor1;
                motor1Up.targetVelocity = speedUp1;
                motor1Up.force = forceUp2;
                if (Primary2_upHing != null)
                    Primary2_upHing.motor = motor1Up;
                Primary2.AddForce((OpponentChest.transform.position - Primary2.transform.position).normalized * 200);
                Chest.AddForce(-(OpponentChest.transform.position - Primary.transform.position).normalized * 100);

                Debug.DrawRay(Primary.position, (OpponentChest.transform.position - Primary.transform.position).normalized * 1, Color.green);
                Debug.DrawRay(Primary2.position, (OpponentChest.transform.position - Primary2.transform.position).normalized * 1, Color.green);

				// PrimaryActionButton adds another 0.04, so a held punch gains 0.08 per step and
				// runs 13 punch steps. After that, PrimaryActionUp runs on each step until the
				// limiter reaches about 5.
				ActionLimiter += 0.04f;
			}
			else
			{
				PrimaryActionUp();
			}
        }

        public void SecondaryAction() {
            
        }

        /// <summary>
        /// Drives the arm back with the return settings; the defaults give −500 on all four hinges.
        /// </summary>
        public void PrimaryActionUp() {
            motor.targetVelocity = -speed2;
            motor.force = force2;
            if (PrimaryHing != null)
                PrimaryHing.motor = motor;
            motorUp.targetVelocity = speedUp2;
            motorUp.force = forceUp2;
            if (Primary_upHing != null)
                Primary_upHing.motor = motorUp;
            motor1.targetVelocity = -speed2;
            motor1.force = force2;
            if (Primary2Hing != null)
                Primary2Hing.motor = motor1;
            motor1Up.targetVelocity = speedUp2;
            motor1Up.force = forceUp1;
            if (Primary2_upHing != null)
                Primary2_upHing.motor = motor1Up;
        }

        /// <summary>
        /// Above 5, held input stops calling PrimaryAction at all until a release resets the
        /// limiter.
        /// </summary>
        public void PrimaryActionButton() {
			if(ActionLimiter < 5f)
			{
				PrimaryAction();
				ActionLimiter += 0.04f;
			}
        }
		
		/// <summary>
		/// On-screen button handlers: the Down handlers are refused while
		/// GameManager.should_punch_stop is set, and the Up handlers always clear.
		/// </summary>
		public void PrimaryActionButtonDown() {
			if (!GameManager.should_punch_stop)
				primaryActionEnable = true;
		}
		
		public void PrimaryActionButtonUp() {
			primaryActionEnable = false;
			ActionLimiter = 0f;
			PrimaryActionUp();
		}
		
		public void ForwardDown() {
			if(!GameManager.should_punch_stop)
				ForwardsEnable = true; 
		}
		
		public void ForwardUp() {
			ForwardsEnable = false; 
		}
		
		public void BackwardDown() {
			if(!GameManager.should_punch_stop)
				BackwardsEnable = true; 
		}
		
		public void BackwardUp() {
			BackwardsEnable = false; 
		}

    }
