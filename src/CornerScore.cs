using UnityEngine;

/// <summary>
/// Pins this object to the camera's top-left corner at startup, then moves it to z = -20 to draw in
/// front.
/// </summary>
public class CornerScore : MonoBehaviour {
	public Camera cam;
	public Vector3 vect=new Vector3 (0, 1, -10);
	// Use this for initialization
	void Start () {
		transform.position = cam.ViewportToWorldPoint(vect);
		transform.position = new Vector3(transform.position.x, transform.position.y,-20);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
