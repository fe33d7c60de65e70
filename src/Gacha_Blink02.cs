/*
 * Flashes this UI image pink every 0.6 seconds while the player has at least 500 coins and btn is
 * at almost full horizontal scale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Gacha_Blink02 : MonoBehaviour {

    private Image sprt;
    public Score score;
    public Transform btn;

    void Start()
    {
        sprt = GetComponent<Image>();
        StartCoroutine("CoinCheck");
        if (score.coins >= 500)
        {
            // Scale above 0.95 means the button is at or near full size; a smaller one blinks
            // nothing.
            if(btn.localScale.x > 0.95f)
            {
                StartCoroutine("Blink");
            }
        }
    }

    void Update() {

    }

    IEnumerator Blink()
    {
        // Tint lasts 0.3 seconds, half of the 0.6-second check period, so blinks do not overlap.
        sprt.color = new Color(1f, 0.5f, 0.5f);
        yield return new WaitForSeconds(0.3f);
        sprt.color = new Color(1f, 1f, 1f);
        yield return null;
    }

    IEnumerator CoinCheck()
    {
        if (score.coins >= 500)
        {
            if (btn.localScale.x > 0.95f)
            {
                StartCoroutine("Blink");
            }
        }
        yield return new WaitForSeconds(0.6f);
        StartCoroutine("CoinCheck");
    }
}
