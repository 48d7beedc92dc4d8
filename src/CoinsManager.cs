/*
 * Holds coin and in-app purchase data on an object that Awake publishes through the static This
 * field and keeps across scene loads; purchase and restore calls only log an error.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class CoinsManager : MonoBehaviour

{
public static CoinsManager This;
	public Dictionary <string,int> CoinsRate = new Dictionary<string,int>();
	public Dictionary <string,string> CoinsPrice = new Dictionary<string,string>();
	public int TotalCoins = 500;
	public static List<string> InAppIDs = new List<string>();
	public static string removeAdsID = "removeads";
	public  static string removeAdsPrice = "0.99";


	void Awake()

	{

		// Each Awake overwrites This, so the latest instance wins.
		This = this;
		DontDestroyOnLoad(gameObject);
	}

	public void PurchaseProdect (string id)
	{

		Debug.LogError("In App purchases will not work.. Consider enabling it in the dashboard.");
	}

	public void RestoreInappPurchases ()
	{

		Debug.LogError("In App purchases will not work.. Consider enabling it in the dashboard.");
	}
}
