/*
 * A pooled object that deactivates itself in Start. Each time it is re-enabled, it shows its coin
 * child with a 30 percent chance and restarts a 15 second lifetime, which counts down only while
 * the player is alive.
 */
using UnityEngine;

public class DetroyObject : MonoBehaviour {
GameObject player;
Controller playerScript;
	public bool coinOK=false;

		public Transform coin;
float timer= 5;
float timeup=15;
	// Use this for initialization
	void Start () {
		coinOK=false;
		player = GameObject.FindGameObjectWithTag("Player");
		playerScript = player.GetComponent<Controller>();

		// Start runs after the first OnEnable, so the object's first activation ends here and it
		// waits to be re-enabled.
		this.gameObject.SetActive (false);
		timer=timeup;
	}

	void OnEnable(){

		if(Random.value>0.3){
	coin.gameObject.SetActive(false);
		}else{
		coinOK=true;
			coin.gameObject.SetActive(true);
		}
		timer=timeup;

	}

	void Update () {
	
		if(playerScript.fail==1){
		timer-=Time.deltaTime;
		}
		if(timer<=0){
		coinOK=false;
		this.gameObject.SetActive (false);
		}
		if(playerScript.fail==0){
		// Destroy(this) removes only this component, so after death the object stays in the scene
		// and no longer times out.
		Destroy(this);
		}
	}
}
