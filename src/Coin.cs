using UnityEngine;

/// <summary>
/// The coin on an obstacle: the player's touch adds one coin, two while Double is 1, and hides it.
/// </summary>
public class Coin : MonoBehaviour
{
    Score scorescript;

    void Start()
    {
        scorescript = GameObject.FindGameObjectWithTag("Score").GetComponent<Score>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            if (PlayerPrefs.GetInt("Double") == 1)
            {
                scorescript.coins = scorescript.coins + 2;
            }
            else
            {
                scorescript.coins = scorescript.coins + 1;
            }
            gameObject.SetActive(false);
        }
    }
}
