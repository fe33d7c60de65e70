/*
 * Replaces the object's sprite with frsprt at start when the system language is French.
 */
using UnityEngine;

public class ChangeLanguage : MonoBehaviour {

	SpriteRenderer sprtrdr;
	public Sprite frsprt;
	// Use this for initialization
	void Start () {
		sprtrdr = this.gameObject.GetComponent<SpriteRenderer>();
		if(Application.systemLanguage==SystemLanguage.French){
		sprtrdr.sprite=frsprt;
		}
	}
}
