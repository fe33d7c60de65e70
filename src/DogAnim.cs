/*
 * Parents this animated object under the object tagged DogSelected. Each physics step, it copies
 * the Controller's state flags into Animator bool parameters. On death it sets "death", then
 * switches to "deathStop" once the dog's vertical speed settles within ±0.01.
 */
using UnityEngine;
using UnityEngine.UI;

public class DogAnim : MonoBehaviour {
public GameObject player;
public GameObject dog;
Rigidbody2D dogrb2d;
 Rigidbody2D playerrb2d;
public GameObject dogselected;
Controller playerScript;
Animator anim;
	// Use this for initialization
	void Start () {

	player = GameObject.FindGameObjectWithTag("Player");
	playerrb2d = player.GetComponent<Rigidbody2D>();
	playerScript = player.GetComponent<Controller>();


	dog=GameObject.FindGameObjectWithTag("DogSelected");
	dogrb2d=dog.GetComponent<Rigidbody2D>();
	anim=GetComponent<Animator>();
		dogselected=GameObject.FindGameObjectWithTag("DogSelected");
		transform.parent=dogselected.transform;
	}
	
	void FixedUpdate () {
		if(playerScript.fail==0){
			anim.SetBool("death",true);
		}
		if(playerScript.fail==0){
		// Both bounds together mean the dog has stopped moving vertically, for example after
		// landing from its death launch.
		if(dogrb2d.velocity.y<=0.01){
		if(dogrb2d.velocity.y>=-0.01){
		anim.SetBool("death",false);
		anim.SetBool("deathStop",true);
		}
		}
		}

		//DogPrep
		if(playerScript.dogPrep){
		anim.SetBool("dogPrep", true);
		}else if(!playerScript.dogPrep){
		anim.SetBool("dogPrep", false);
		}
		//nojump
		if(playerScript.nojump){
		anim.SetBool("nojump", true);
		}else if(!playerScript.nojump){
		anim.SetBool("nojump", false);
		}
		//dogGrounded
		if(playerScript.dogGrounded){
		// Landing clears the double-jump pose; counter is reset to 0 on the ground, so the counter
		// block below will not set it again.
		anim.SetBool("jump_02",false);
			anim.SetBool("dogGrounded", true);
		}else if(!playerScript.dogGrounded){
			anim.SetBool("dogGrounded", false);
		}
		//dogjumpdown
		if(playerScript.dogjumpdown){
		// jumpdown turns on only once the player is actually falling, and stays on until
		// dogjumpdown clears.
		if(playerrb2d.velocity.y<0){
			anim.SetBool("jumpdown", true);
			}
		}else if(!playerScript.dogjumpdown){
			anim.SetBool("jumpdown", false);
		}
		//dogjumpdownfast
		if(playerScript.dogjumpdownfast){
		anim.SetBool("jump_01", false);
		anim.SetBool("jump_02", false);
			anim.SetBool("jumpdownfast", true);
		}else if(!playerScript.dogjumpdownfast){
			anim.SetBool("jumpdownfast", false);
		}
		//counter /jump
		if(playerScript.counter==2){
		// With counter at 2, the counter==1 block below clears jump_01, so at most one of the two
		// jump poses is true at a time.
		anim.SetBool("jump_01",false);
			anim.SetBool("jump_02", true);
		}else if(playerScript.counter!=2){
			anim.SetBool("jump_02", false);
		}
		//counter /jump
		if(playerScript.counter==1){
			anim.SetBool("jump_01", true);
		}else if(playerScript.counter!=1){
			anim.SetBool("jump_01", false);
		}
	}
}
