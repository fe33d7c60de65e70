/*
 * Each time it is enabled, picks a random banner sprite or none: values 1 to 6 show one of six
 * sprites, while 0 and 7 to 9 clear the sprite, so 6 of the 10 outcomes show a banner.
 */
using UnityEngine;

public class BannerScript : MonoBehaviour {

	SpriteRenderer sprtrdr;
	public Sprite sprt01;
	public Sprite sprt02;
	public Sprite sprt03;
	public Sprite sprt04;
	public Sprite sprt05;
	public Sprite sprt06;
	public int number;
	// Use this for initialization
	void Start () {
		sprtrdr = this.gameObject.GetComponent<SpriteRenderer>();
	}

	void OnEnable(){
		// OnEnable can run before Start on the first activation, so the renderer is fetched here
		// if it is not yet cached.
		if(sprtrdr==null){
		sprtrdr=GetComponent<SpriteRenderer>();
		}
		// The integer overload excludes the maximum, so this yields 0 through 9.
		number=Random.Range(0,10);
	if(number==0){
	sprtrdr.sprite=null;
	}else if(number==1){
	sprtrdr.sprite=sprt01;
	}else if(number==2){
	sprtrdr.sprite=sprt02;
	}else if(number==3){
	sprtrdr.sprite=sprt03;
	}else if(number==4){
	sprtrdr.sprite=sprt04;
	}else if(number==5){
	sprtrdr.sprite=sprt05;
	}else if(number==6){
	sprtrdr.sprite=sprt06;
	}else if(number>6){
	sprtrdr.sprite=null;
	}
	}
}
