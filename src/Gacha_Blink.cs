/*
 * Flashes this UI image pink every 0.7 seconds while the Score script reports at least 500 coins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Gacha_Blink : MonoBehaviour {

    private Image sprt;
	public Score score;

	void Start ()
	{
        sprt = GetComponent<Image>();
        // CoinCheck reschedules itself by name every 0.7 seconds, so the check repeats for the
        // object's life.
        StartCoroutine("CoinCheck");
        if (score.coins >= 500)
        {
            StartCoroutine("Blink");
        }
    }

    void Update() {

    }

    IEnumerator Blink()
    {
        // Each blink holds the pink tint for 0.35 seconds, then returns to white.
        sprt.color = new Color(1f, 0.5f, 0.5f);
        yield return new WaitForSeconds(0.35f);
        sprt.color = new Color(1f, 1f, 1f);
        yield return null;
    }

	IEnumerator CoinCheck()
	{
        if (score.coins >= 500)
        {
            StartCoroutine("Blink");
        }
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("CoinCheck");
    }
}
