using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start and Update are empty; this component does nothing yet.
/// </summary>
public class EnergyBar : MonoBehaviour

{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
