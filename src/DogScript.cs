/*
 * Spawns the dog prefab whose index is saved as "dognumber", or the saved "dograndom" index when
 * dognumber is -1. If the chosen index changes, it destroys this object's children and spawns the
 * new prefab. In random mode with the menu open, it retries a random index every frame until one
 * is unlocked, then shows it, saves it and waits 1.4 seconds. On death it detaches, enables its
 * collider and is launched once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DogScript: MonoBehaviour {

 public int prefabIndex;
public List<GameObject> listDogs = new List<GameObject>();
bool done;
public GameObject player;
public float timer;
private Controller playerScript;
private Rigidbody2D rb2d;
private Rigidbody2D playerRb2d;
	// Use this for initialization
	void Start () {
	timer=0;
	playerScript = player.GetComponent<Controller>();
	rb2d=GetComponent<Rigidbody2D>();
	prefabIndex=PlayerPrefs.GetInt("dognumber");
	// -1 selects random mode.
	if(prefabIndex==-1){
	prefabIndex=PlayerPrefs.GetInt("dograndom");
	}
	Instantiate(listDogs[prefabIndex], transform.position, Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update () {

		if(playerScript.fail==0 && done==false){
		transform.parent=null;
		// The Vector3 is converted to a Vector2, dropping z; this launches the dog up and to the
		// right.
		rb2d.velocity= new Vector3(2,14);
		GetComponent<Collider2D>().enabled=true;
		
		done=true;

		}
	if(prefabIndex!=PlayerPrefs.GetInt("dognumber") && PlayerPrefs.GetInt("dognumber")!=-1){
		foreach (Transform child in this.gameObject.transform) {
			Destroy(child.gameObject);
		}
	prefabIndex=PlayerPrefs.GetInt("dognumber");
	Instantiate(listDogs[prefabIndex], transform.position, Quaternion.identity);
	}else if(PlayerPrefs.GetInt("dognumber")==-1 && playerScript.menu==true){
		if(timer>0){
		timer-=Time.deltaTime;
			}else if(timer<=0){

		prefabIndex=Random.Range(0,listDogs.Count);
			// An index counts as unlocked when "unlock"+index holds that index, e.g. "unlock3"
			// must be 3. Index 0 always passes, since a missing key reads 0.
			if(prefabIndex==PlayerPrefs.GetInt("unlock"+prefabIndex)){
				foreach (Transform child in this.gameObject.transform) {
				Destroy(child.gameObject);
				}
			PlayerPrefs.SetInt("dograndom",prefabIndex);
			Instantiate(listDogs[prefabIndex], transform.position, Quaternion.identity);
			// The timer is only reset after a successful pick, so a locked pick retries on the
			// next frame.
			timer=1.4f;
			}
		}
	}


	}
}
