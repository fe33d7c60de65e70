/*
 * Shows rewarded video ads through the Supersonic agent and, every frame, enables or disables the
 * ad button and activates the money, gacha or rate button from the player, score and recording
 * state. OnEnable and OnDisable attach and detach the reward handler. The handler reacts to the
 * "Unlock" and "Gift" placement names that the two Show methods pass in, so those strings must
 * match. Start must run first: it caches the Score, Controller and Recording components and loads
 * the counters that PlayerPrefs keeps across sessions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class Ads : MonoBehaviour {
	public bool Adready;
	public Button AdButton;
	public bool AdWatched;
	public bool AdWatched2;
	public bool adwtch2;
	/// <summary>
	/// Drawn once in Start, in the range 0 to 1. The money button needs it below 0.8 and the rate
	/// button above 0.6, so 0.7 allows both and 0.5 allows only money.
	/// </summary>
	public float rdm;
	public GameObject record;
	Recording recordscript;
	int numberUnlockTimer;
	int numberGiftAd;
	int rate;
	/// <summary>
	/// Counts Unlock rewards across sessions under "ADWTCH"; the ad button is only enabled while
	/// this is below 2.
	/// </summary>
	public int adwtch;
	public GameObject score;
	Score ScoreScript;
	Controller playerScript;
	public GameObject player;
	public GameObject MoneyButton;
	public GameObject GachaButton;
	public GameObject RateButton;
	void OnEnable(){
	// Pairing this with the removal in OnDisable keeps a disabled component from receiving
	// rewards.
	SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
	}

	void OnDisable(){
	SupersonicEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
	}

	
	
	public void Rate(){
	StartCoroutine("Rating");
	}
	
	/// <summary>
	/// The rate button is hidden at once, and the saved rate of 1 keeps Update's rate&lt;1 check
	/// from showing it again in later sessions.
	/// </summary>
	IEnumerator Rating(){
	Application.OpenURL("market://details?id=com.sylatix.corgiproskater");
	rate=1;
	RateButton.SetActive(false);
	yield return new WaitForSeconds(0.5f);
	AdWatched2=true;
	PlayerPrefs.SetInt("rate",1);
	}
	
	public void ShowRewardedAd()
	{
		if (Supersonic.Agent.isRewardedVideoAvailable())
		{
			Supersonic.Agent.showRewardedVideo("Unlock");
		}
	}
	public void ShowRewardedAdMoney()
	{
		if (Supersonic.Agent.isRewardedVideoAvailable())
		{
			Supersonic.Agent.showRewardedVideo("Gift");
		}
	}
	/// <summary>
	/// Invoked by the SDK when a reward is granted; the placement name picks the reward, and any
	/// other name is ignored.
	/// </summary>
	private void RewardedVideoAdRewardedEvent (SupersonicPlacement ssp)
	{
		if(ssp.getPlacementName()=="Unlock"){
			PlayerPrefs.SetInt("Adwatched",1);
			adwtch=adwtch+1;
			PlayerPrefs.SetInt("ADWTCH",adwtch);
			numberUnlockTimer++;
			PlayerPrefs.SetInt("numberUnlock",numberUnlockTimer);
			string eventname="UnlockTimer";
			var data= new Dictionary<string,object>();
			data.Add("numberUnlockTimer", numberUnlockTimer);
			Analytics.CustomEvent(eventname, data);
		}else if(ssp.getPlacementName()=="Gift"){
			
			AdWatched2 = true;
			numberGiftAd++;
			PlayerPrefs.SetInt("numberGiftAd",numberGiftAd);
			string eventname="numberGiftAd";
			var data= new Dictionary<string,object>();
			data.Add("numberGiftAd", numberGiftAd);
			Analytics.CustomEvent(eventname, data);
		}
	}
	// Use this for initialization
	void Start () {
		Adready=false;
		ScoreScript=score.GetComponent<Score>();
		player=GameObject.FindGameObjectWithTag("Player");
		playerScript = player.GetComponent<Controller>();
		recordscript=record.GetComponent<Recording>();
		adwtch2=false;
		// GetInt returns 0 for a missing key, so on first run every counter starts at 0.
		adwtch=PlayerPrefs.GetInt("ADWTCH");
		rdm=Random.value;
		numberUnlockTimer=PlayerPrefs.GetInt("numberUnlock");
		numberGiftAd=PlayerPrefs.GetInt("numberGiftAd");
		if (Supersonic.Agent.isRewardedVideoAvailable())
		{
			Adready=true;
		}
		rate=PlayerPrefs.GetInt("rate");
	}
	
	// Update is called once per frame
	void Update () {
		// Adready is only ever set back to false in Start, so once an ad has been available the
		// flag stays true.
		if(Adready==false && Supersonic.Agent.isRewardedVideoAvailable()){
			Adready=true;
		}
		// && binds tighter than ||, so this reads: ad ready, fewer than 2 unlocks, and either
		// fail==0 or the menu open.
		if(AdButton.interactable==false && Adready==true && playerScript.fail==0 && adwtch<2 || AdButton.interactable==false && Adready==true && playerScript.menu==true && adwtch<2){
			AdButton.interactable=true;
		}else if(AdButton.interactable==true && playerScript.fail==0 && adwtch>=2 || AdButton.interactable==true && playerScript.menu==true && adwtch>=2 || Adready==false){
			AdButton.interactable=false;
		}
		
		// The else-if chain activates at most one button per frame, and each branch also requires
		// the other buttons to be inactive. Money is offered first; gacha needs at least 500
		// coins; rate needs no earlier rating.
		if(RateButton.activeSelf==false && MoneyButton.activeSelf==false && playerScript.fail==0 && recordscript.timer==0 && adwtch2==false && playerScript.menu==false && Adready==true && rdm<0.8f && GachaButton.activeSelf==false && ScoreScript.timernumber>1 ){
			MoneyButton.SetActive(true);
		}else if(RateButton.activeSelf==false && GachaButton.activeSelf==false && playerScript.fail==0 && recordscript.timer==0 && ScoreScript.coins>=500 && MoneyButton.activeSelf==false){
			GachaButton.SetActive(true);
		}else if(GachaButton.activeSelf==false && MoneyButton.activeSelf==false && ScoreScript.timernumber>1 && rate<1 && playerScript.fail==0 && recordscript.timer==0 && rdm>0.6f && Adready==true){
			RateButton.SetActive(true);
		}
	
	}
}
