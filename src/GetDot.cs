/*
 * Plays a sound when something enters this dot's trigger, then a moment later plays it again and
 * hides the dot for reuse.
 */
using UnityEngine;

public class GetDot : MonoBehaviour {

    AudioSource dotsnd;
    GameObject dot;
    bool got;
    float timer = 0.2f;

    void Start() {
        dot = GameObject.FindGameObjectWithTag("dotsnd");
        dotsnd = dot.GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D() {
        // got blocks a repeat sound from further trigger entries before the dot hides.
        if (!got)
        {
            dotsnd.Play();
        }
        got = true;
    }
    
    void Update() {
        if (gameObject.activeSelf && timer > 0 && got)
        {
            timer -= 0.1f;
        }
        if (timer <= 0)
        {
            got = false;
            // First pickup waits two frames (0.2 at 0.1 per frame); because the reset value is 1,
            // later pickups after reactivation wait ten.
            timer = 1;
            dotsnd.Play();
            gameObject.SetActive(false);
        }
    }
}
