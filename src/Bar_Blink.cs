using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Flashes the bar red every 0.8 s while questshow has reached questmax.
/// </summary>
public class Bar_Blink : MonoBehaviour {
Image sprt;
public Score score;

	// Use this for initialization
	void Start () {
		StartCoroutine("ScoreCheck");
		sprt=GetComponent<Image>();
		if(score.questshow>=score.questmax){
		StartCoroutine("Blink");
		}
	}

	/// <summary>
	/// Resets the tint in case the object was disabled mid-blink and left red, and after the first
	/// enable restarts the check that the disable stopped.
	/// </summary>
	void OnEnable(){
	if(sprt==null){
	sprt=GetComponent<Image>();
	}else{
	StartCoroutine("ScoreCheck");
	}
	sprt.color=new Color(1,1,1);
	}

IEnumerator Blink(){
	sprt.color=new Color(1,0.5f,0.5f);
	yield return new WaitForSeconds(0.4f);
	sprt.color=new Color(1,1,1);
	yield return null;
}

IEnumerator ScoreCheck(){
if(score.questshow>=score.questmax){
		StartCoroutine("Blink");
		}
yield return new WaitForSeconds(0.8f);
// Restarts itself rather than looping, so the check repeats every 0.8 s until the object is
// disabled.
StartCoroutine("ScoreCheck");
}

}
