using UnityEngine;

public class ButtonScale : MonoBehaviour {
	public Transform pos;
	public Transform Vect;
	public float xscale;
	public float size;
	// Use this for initialization
	void Start () {
	 
	}
	
	// Update is called once per frame
	void Update () {
		if(pos.position!=Vect.position){
		// Scale grows with horizontal distance: 10 units apart gives 0.8 + 0.2 = 1, the cap.
		xscale=(Mathf.Abs(pos.position.x-Vect.position.x))/50;
			if(0.8f+xscale<1){
			size=0.8f+xscale;
			}else{
			size=1;
			}
		transform.localScale=new Vector3 (size,size,1);
		}else{
		transform.localScale=new Vector3 (0.8f,0.8f,1);
		}
	}
}
