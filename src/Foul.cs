/*
 * Detects a foul between the two players' legs. Start finds each Balance on child 5 of the left
 * and right player roots. While the manager's Set is off and the right legs' z is more than 2
 * below the left legs', FixedUpdate records a foul once if both players stand, setting Get and
 * incrementing Gets. After that it increments Gets one more time if either player's health reaches
 * zero or below.
 */
using System.Collections;
using UnityEngine;

public class Foul : MonoBehaviour
{
    public GameManager Manager;

    public Balance Legs1;

    public Balance Legs2;

    public bool IsFoul;

    public bool IsClear;

    private void Start()
    {
        this.Legs1 = GameObject.Find("LeftPlayer").transform.GetChild(5).GetComponent<Balance>();
        this.Legs2 = GameObject.Find("RightPlayer").transform.GetChild(5).GetComponent<Balance>();
    }

    private void FixedUpdate()
    {
        if (!this.Manager.Set && this.Legs2.transform.position.z - this.Legs1.transform.position.z < -2f)
        {
            if (!this.IsFoul)
            {
                if (this.Legs1.IsStanding && this.Legs2.IsStanding)
                {
                    this.Manager.Get = true;
                    this.Manager.Gets++;
                    // The coroutine only logs after 0.1 seconds. IsFoul is what stops the foul
                    // from being counted again.
                    base.StartCoroutine(this.FoulCo());
                    this.IsFoul = true;
                    return;
                }
            }
            else if (!this.IsClear && (this.Legs1.Health.Health <= 0f || this.Legs2.Health.Health <= 0f))
            {
                this.Manager.Gets++;
                this.IsClear = true;
            }
        }
    }

    private IEnumerator FoulCo()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("There is Foul Play");
        yield break;
    }
}
