/*
 * Runs a first-to-three duel between two fighters. Start finds both players' Controls and
 * PlayerHealth. Win settles each round, adds to the static score, and then either reloads the
 * scene for the next round or ends the match. score and should_punch_stop are static, so they
 * survive the reload that starts each round, while instance fields such as Set start fresh with
 * each new scene. Round endings are delayed with Invoke, and UI buttons drive pause, retry, going
 * home, the single-player extra chance and both players' movement.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Wins of player 0 (shown as red) and player 1 (blue); being static, the values carry across
	/// every scene reload and are cleared only by ResetGame and GoHome.
	/// </summary>
	public static int [] score = new int [2];

    public GameObject Final;

	public string[] Players;
    bool Is_Chance_given = false;
    public string[] PlayersEng;

	private float startWait = 4f;
	private Controls Control1;
	private Controls Control2;

	/// <summary>
	/// Raised when a round is decided and cleared by Start after the reload.
	/// </summary>
	public static bool should_punch_stop = false;
	public PlayerHealth Health1;
	public PlayerHealth Health2;
	public GameObject AndroidGUI;
	public Text ShowResult;
	public GameObject PausePanel;
	public GameObject GameOverPanel;
    public GameObject Need_Chance_Panel;
    public bool Get =false;
	/// <summary>
	/// Lets only the first Win call of a round count; nothing here clears it, so it returns to
	/// false only when a reload creates a new GameManager.
	/// </summary>
	public bool Set =false;
	public float Counter=0;
	public int Gets=0;

	public Text[] wins;
    public Text WinText;

    public bool isSingle;



	void Start(){

        isSingle = GlobalValues.Is_Single_Player;

		Time.timeScale = 1f;
		Control1 = GameObject.Find ("LeftPlayer").GetComponent<Controls> ();
		Control2 = GameObject.Find ("RightPlayer").GetComponent<Controls> ();
		// The fifth child (index 4) of each player object carries its PlayerHealth; this
		// overwrites any inspector assignment.
		Health1 = Control1.gameObject.transform.GetChild (4).GetComponent<PlayerHealth> ();
		Health2 = Control2.gameObject.transform.GetChild (4).GetComponent<PlayerHealth> ();
		// Must be cleared here because the static flag still holds true from the round that caused
		// the reload.
		should_punch_stop = false;
		System.GC.Collect ();

		UpdateScore ();
	}

	public void UpdateScore(){
		wins [0].text = "Wins " + score [0] + "";
		wins [1].text = "Wins " + score [1] + "";
	}

	void Update(){

		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape opens the pause panel only while neither the pause nor the game-over panel is
			// showing, so repeated presses do nothing.
			if (!GameOverPanel.activeInHierarchy) {
				if (!PausePanel.activeInHierarchy) {
					ShowPausePanel ();
				}
			}
		}
	}

	public void Win(int Player, bool IsFinal){
        
        // Invoke runs on scaled time, so at half speed the 2 s delays below last about 4 real
        // seconds.
        Time.timeScale = 0.5f;
		if (!Set) {
            WinText.text = PlayersEng [Player];
			WinText.gameObject.SetActive(true);
			Control1.enabled = false;
			Control2.enabled = false;
			Health1.enabled=false;
			Health2.enabled=false;
			if (AndroidGUI) {
			}
			// Player indexes both score and PlayersEng, so it must be 0 or 1.
			score[Player] ++;

			Debug.Log("Playeris "+Player);
			UpdateScore();

            
			// Set allows one increment per round, so the deciding score is exactly 3.
			if(score[0] >=3 || score[1] >=3){

                if (isSingle)
                {
                   
                    // In single player, player 0 is the human side: a win pays the coin reward
                    // with the game-over panel, and a loss offers the extra-chance panel instead.
                    if (score[0]>= 3)
                    {
                        WinText.text = "You Won!";
                        WinText.color = Color.green;
                        Invoke("ShowGameOverPanel",2f);
                        Invoke("reward", 2f);
                    }
                    else
                    {
                        WinText.text = "You Lost!";
                        WinText.color = Color.red;
                        Invoke("ShowNeedChancePanel",1f);
                        
                    }
                }
                else
                {
                    if (score[0] >= 3)
                    {
                        WinText.text = "Red Won!";
                        WinText.color = Color.red;
                    }
                    else
                    {
                        WinText.text = "Blue Won!";
                        WinText.color = Color.blue;
                    }
                    Invoke("ShowGameOverPanel", 2f);
                }

                    WinText.gameObject.SetActive(true);
                should_punch_stop = true;
            }
            else{
				should_punch_stop = true;
                
                if (Player == 0)//meaning red scored one point
                {
                    WinText.text = "Red Scored";
                    WinText.color=Color.red;
                }
                else
                {
                    WinText.color=Color.blue;
                    WinText.text = "Blue Scored";
                }
				TryShowFullScreenNow ();// show add if 2 rounds are completed.
				// The reload starts the next round; the static scores persist while every instance
				// field resets.
				Invoke ("ReloadGame", 2f);
			}
			Debug.Log("Over "+Player);
			Set = true;
			if (IsFinal) {
				Final.SetActive (true);
			}
		}
	}

    public void reward()
    {
        GlobalValues.Coins += 50;
        Toast.current.Show("You have been awarded with 50 Coins.", 1.5f);
    }


	public void ReloadGame(){
		Application.LoadLevel (Application.loadedLevel);
	}
	public void ShowGameOverPanel(){
		GameOverPanel.SetActive (true);
	}

    public void Need_chance_Yes()
    {
        // A false return takes the no-ad path: the panel's first grandchild is switched off and on
        // to re-trigger its activation, and after 1 s spons_text_off closes the panel into game
        // over.
        if(!Ads_Script.current.ShowRewardedVideoAd())
        {
            Need_Chance_Panel.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
            Need_Chance_Panel.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
            Invoke("spons_text_off",1f);
        }
        else
        {
            Invoke("reward_extra_chance", 1.5f);
        }
    }

    void reward_extra_chance()
    {
        // Send analytics - player took chance
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Player gets extra chance by watching ad.");
        // A single-player loss leaves score[1] at 3; dropping it to 2 lets the reloaded round
        // continue the match instead of ending it.
        score[1]--;
        Application.LoadLevel(Application.loadedLevel);
        
    }    

    void spons_text_off()
    {
        Need_Chance_Panel.SetActive(false);
        // Switching on and then off leaves that child inactive again for the next time the panel
        // opens.
        Need_Chance_Panel.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
        Need_Chance_Panel.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);

        ShowGameOverPanel();
    }

    public void Need_chance_No()
    {
            Need_Chance_Panel.SetActive(false);
            ShowGameOverPanel();
    }

    public void ShowNeedChancePanel()
    {
        Need_Chance_Panel.SetActive(true);
    }

	public void ShowPausePanel(){
		// A time scale of 0 stops physics steps and scaled-time Invokes until ContinueGame or
		// HideMe restores 1.
		Time.timeScale = 0f;
		Ads_Script.current.ShowFullScreenAd();
		PausePanel.SetActive (true);
	}
	public void ContinueGame(){
		Time.timeScale = 1f;
		PausePanel.SetActive (false);
	}
	public void HideMe(GameObject go){
		Time.timeScale = 1f;
		go.SetActive (false);

	}
	public void ResetGame(){
		// Time scale is restored first because the Invoke below runs on scaled time and would
		// never fire while paused.
		Time.timeScale = 1f;

		score[0] = 0;
		score[1] = 0;
		Invoke("ReloadGame",0.1f);
	}
	public void GoHome(){
		Ads_Script.current.ShowFullScreenAd();
		Time.timeScale = 1f;
		// Without this, the static scores would carry into the next match started from the home
		// scene.
		score[0] = 0;
		score[1] = 0;
		SceneManager.LoadScene ("Home");
	}
	public void ShareMethod(){
		Time.timeScale = 1f;
		MostUsedMethod.Instance.shareMethod ("","",!(MostUsedMethod.isTakenAlready));
	}

	public void TryShowFullScreenNow(){
		// "showad" is a persistent counter starting at 1: one call raises it to 2 with no ad, and
		// the next shows the ad and resets it to 1, so an ad appears on every second call, even
		// across sessions.
		if (PlayerPrefs.GetInt ("showad", 1) >= 2) {
			PlayerPrefs.SetInt ("showad", 1);
			Ads_Script.current.ShowFullScreenAd ();
		} else {
			PlayerPrefs.SetInt ("showad", (PlayerPrefs.GetInt ("showad", 1)+1));
		}
	}

	/// <summary>
	/// These handlers pass UI button press and release events to the Controls found in Start:
	/// Control1 serves the Left_ methods and Control2 the Right_ ones.
	/// </summary>
	public void Left_GoBack_Down(){
		Control1.ForwardDown ();
	}
	public void Left_GoBack_Up(){
		Control1.ForwardUp();
	}
	public void Left_GoForward_Down(){
		Control1.BackwardDown ();
	}
	public void Left_GoForward_Up(){
		Control1.BackwardUp();
	}
	public void Left_primary_Down(){
		
		Control1.PrimaryActionButtonDown ();
	}
	public void Left_primary_Up(){
		Control1.PrimaryActionButtonUp();
	}


	public void Right_GoBack_Down(){
		Control2.BackwardDown ();
	}
	public void Right_GoBack_Up(){
		Control2.BackwardUp();
	}
	public void Right_GoForward_Down(){
		Control2.ForwardDown ();
	}
	public void Right_GoForward_Up(){
		Control2.ForwardUp();
	}
	public void Right_primary_Down(){

		Control2.PrimaryActionButtonDown ();
	}
	public void Right_primary_Up(){
		Control2.PrimaryActionButtonUp();
	}
}
