/*
 * Pulls this object back toward the top or bottom marker, 1 unit per frame, whenever it strays
 * past them, except while the swipe screen reports swipeup.
 */
using UnityEngine;

public class Limit : MonoBehaviour {

	public Transform top;
	public Transform bottom;
	public GameObject swipescreen;
	private SwipeScreen swipescript;

	void Start ()
	{
		swipescript = swipescreen.GetComponent<SwipeScreen> ();
	}

	void Update ()
	{
		if (transform.position.y > top.position.y && !swipescript.swipeup)
		{
			// MoveTowards aims at the marker's full position, so x and z are also pulled toward
			// it, not only y.
			transform.position = Vector3.MoveTowards(transform.position, top.position, 1);
		}
		if (transform.position.y < bottom.position.y && !swipescript.swipeup) 
		{
			transform.position = Vector3.MoveTowards(transform.position, bottom.position, 1);
		}
	}
}
