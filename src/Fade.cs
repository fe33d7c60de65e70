/*
 * Fades this sprite in from transparent to opaque white over duration seconds, timed from the
 * moment the object is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Fade : MonoBehaviour {
	
	private SpriteRenderer sprtrdr;
	/// <summary>
	/// Set in OnEnable, so each re-enable starts the fade over.
	/// </summary>
	private float startTime;
	public float duration;
	private bool yes;
	
	void Start () 
	{
		sprtrdr = transform.GetComponent<SpriteRenderer>();
		sprtrdr.color = new Color(1, 1, 1, 0);
		yes = false;
	}
	
	void OnEnable()
	{
		startTime = Time.time;
		yes = true;
	}
	
	void Update () {
		if (yes = true) 
		{
			float t = (Time.time - startTime) / duration;
			// SmoothStep clamps t to 0..1, so alpha holds at 1 once duration has passed; with
			// duration 2, one second in gives t = 0.5 and alpha 0.5.
			sprtrdr.color = new Color(1, 1, 1, (Mathf.SmoothStep(0, 1, t)));
		}
	}
}
