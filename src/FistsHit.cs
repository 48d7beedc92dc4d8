/*
 * Applies fist collisions to the opposing player. Start finds the GameManager if none is assigned.
 * From this object's tag, it takes the opponent's PlayerHealth on child 4 of the other player's
 * root, with OpponentID 2 for Player1 and 1 for Player2. Hits on the opponent are graded by impact
 * force: above 2 they remove health, above 5 they play sound 2 unless the manager's Set flag is
 * on, and above 12 they spawn blood.
 */
using System;
using UnityEngine;

[Serializable]
public class FistsHit : MonoBehaviour
{
    public GameManager Manager;

    public PlayerHealth OpponentHealth;

    public int OpponentID;

    public GameObject BloodPrefab;

    private void Start()
    {
        if (this.Manager == null)
        {
            this.Manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        }
        if (base.tag == "Player1")
        {
            this.OpponentHealth = GameObject.Find("RightPlayer").transform.GetChild(4).GetComponent<PlayerHealth>();
            this.OpponentID = 2;
            return;
        }
        if (base.tag == "Player2")
        {
            this.OpponentHealth = GameObject.Find("LeftPlayer").transform.GetChild(4).GetComponent<PlayerHealth>();
            this.OpponentID = 1;
        }
    }

    public void OnCollisionEnter(Collision other)
    {
        // The opponent's tag is built by formatting OpponentID as one digit, for example Player2.
        if (other.transform.tag == "Player" + this.OpponentID.ToString("0"))
        {
            if (other.impactForceSum.magnitude > 2f)
            {
                // Health drops by half the force. Example: a magnitude of 10 removes 5 health.
                this.OpponentHealth.Health -= other.impactForceSum.magnitude / 2f;
            }
            if (other.impactForceSum.magnitude > 5f && !this.Manager.Set)
            {
                SoundManager.current.Play(2, other.impactForceSum.magnitude / 5f, 1f, false);
            }
            if (other.impactForceSum.magnitude > 12f)
            {
                // Emission scales with both force and the BloodAmount preference, which defaults
                // to 50. Example: a magnitude of 20 at the default gives 1 × 5 = 5.
                this.BloodPrefab.GetComponent<ParticleAnimator>().GetComponent<ParticleEmitter>().maxEmission = other.impactForceSum.magnitude / 20f * (PlayerPrefs.GetFloat("BloodAmount", 50f) / 10f);
                GameObject blood = UnityEngine.Object.Instantiate<GameObject>(this.BloodPrefab, other.contacts[0].point, Quaternion.identity);
                // Parenting the blood to the hit object makes it move with that object.
                blood.transform.SetParent(other.gameObject.transform);
            }
        }
    }
}
