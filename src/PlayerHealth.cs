/*
 * Each player's health component finds its own HUD bar, deaths text and the opponent's legs by its
 * tag ("Player1" or "Player2") in Start, and loads a saved deaths count keyed by the opponent's
 * number. Every physics step it shows the leg visualizer only while health is above zero and
 * scales the bar to the health fraction. The first step at zero health sets the static punch-stop
 * flag, increments the manager's Gets, and starts Win, which reports the opponent's index to the
 * manager after one second.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PlayerHealth : MonoBehaviour 
{
	public float Health = 100f;
	public Image GuiFiller;
	public Text DeathsIndicator;
	public GameManager Manager;
	public Balance Legs;
	public Balance OpponentLegs;
	public int OpponentID;
	public float FillerStartingWidth;
	public int Deaths;
	public bool Won;
	private int opponentIndex;
	
	void Start()
	{
		if(Manager == null)
			Manager = GameObject.Find("GameManager").GetComponent<GameManager>();
		if(tag == "Player1")
		{
			GuiFiller = GameObject.Find("Left").GetComponent<Image>();
			DeathsIndicator = GameObject.Find("RedWinsCount").GetComponent<Text>();
			OpponentLegs = GameObject.Find("RightPlayer").transform.GetChild(5).GetComponent<Balance>();
			OpponentID = 2;
			opponentIndex = 1;
			
		}
		else
			if(tag == "Player2")
		    {
				GuiFiller = GameObject.Find("Right").GetComponent<Image>();
				DeathsIndicator = GameObject.Find("BlueWinsCount").GetComponent<Text>();
				OpponentLegs = GameObject.Find("LeftPlayer").transform.GetChild(5).GetComponent<Balance>();
				OpponentID = 1;
				opponentIndex = 0;
		    }
		// The starting fill is the full-health width, so a start of 1 gives 0.5 at Health 50.
		FillerStartingWidth = GuiFiller.fillAmount;
		// For Player1 the key is "Player2Deaths", and the current Deaths is the fallback when
		// nothing is saved.
		Deaths = PlayerPrefs.GetInt("Player" + OpponentID.ToString("0") + "Deaths", Deaths);
		
	}
	
	public void ClearDeathsCount()
	{
		PlayerPrefs.SetInt("Player" + OpponentID.ToString("0") + "Deaths",0);
	}
	
	public void FixedUpdate()
	{
		if(Legs.Visualizer.enabled != (Health > 0))
			Legs.Visualizer.enabled = (Health > 0);
		if(Health > 0f)
		{
			GuiFiller.fillAmount = FillerStartingWidth*(Health/100f);
			
		}
		else
			if(!Won)
		{
			GameManager.should_punch_stop = true;
			GuiFiller.fillAmount = 0;
			Health = 0;
			Legs.IsHolding = false;
			Manager.Get = true;
			Manager.Gets = Manager.Gets + 1;
			 Debug.Log("called win couroutine " + gameObject.name);
			StartCoroutine(Win());
			// Set after starting the coroutine so later steps at zero health skip this branch and
			// Win runs once.
			Won = true;
		}
		
	}
	
	public System.Collections.IEnumerator Win()
	{
		// Any screenshot failure is swallowed so the one-second wait and the win report still
		// happen.
		try{MostUsedMethod.Instance.TakeScreenShotandSave();}catch{}
		yield return new WaitForSeconds(1f);
		Manager.Win(opponentIndex,false);
		
	}
	
}
