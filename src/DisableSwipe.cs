using UnityEngine;

/// <summary>
/// Turns swipe input off whenever the gift script is enabled, and back on when it is not.
/// </summary>
public class DisableSwipe : MonoBehaviour {

	public SwipeScreen swipescript;
	public GiftMove giftscript;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	if(giftscript.enabled){
	swipescript.enabled=false;
	}else if(!giftscript.enabled){
	swipescript.enabled=true;
	}
	}
}
