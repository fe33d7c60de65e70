using UnityEngine;

/// <summary>
/// The pause after a run: once the player's fail reads 0, timer counts down from its start value
/// and stops at exactly 0, which Ads, Score and FloorSpawn wait for.
/// </summary>
public class Recording : MonoBehaviour
{
    public float timer = 2;
    Controller playerScript;

    void Start()
    {
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Controller>();
    }

    void Update()
    {
        if (playerScript.fail == 0 && timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
                timer = 0;
            }
        }
    }
}
