/*
 * Spawns the player's chosen skateboard prefab and, once the player fails, detaches the board and
 * sends it rolling away. Board numbers are saved with an offset of 500, so "skatenumber" 500 is
 * list index 0, and -1 means a random board. In the menu, the random mode cycles through unlocked
 * boards every 1.4 seconds and saves the one shown under "skaterandom" for the next load.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skateboard : MonoBehaviour
{

    public List<GameObject> listSkate = new List<GameObject>();
    public int prefabIndex;
    public GameObject player;
    bool done;
    public float timer;

    Controller playerScript;
    Rigidbody2D rb2d;
    Rigidbody2D playerRb2d;

    void Start()
    {
        timer = 0;

        playerScript = player.GetComponent<Controller>();

        rb2d = GetComponent<Rigidbody2D>();
        playerRb2d = player.GetComponent<Rigidbody2D>();

        // Layer 13 is set to ignore layers 11 and 12 for the whole physics scene, not just for
        // this object.
        Physics2D.IgnoreLayerCollision(13, 11);
        Physics2D.IgnoreLayerCollision(13, 12);

        // An unset pref reads 0, which gives -500 here; the random choice -1 gives -501.
        prefabIndex = PlayerPrefs.GetInt("skatenumber") - 500;

        // The default board is saved, and its index is 0.
        if (prefabIndex == -500)
        {
            PlayerPrefs.SetInt("skatenumber", 500);
            prefabIndex = 0;
        }

        if (prefabIndex == -501)
        {
            prefabIndex = PlayerPrefs.GetInt("skaterandom");
        }

        Instantiate(listSkate[prefabIndex], transform.position, Quaternion.identity);


    }

    void Update()
    {



        // First frame after a failure: the board leaves its parent, takes the player's vertical
        // speed reversed, and turns its collider on; done keeps this from repeating.
        if (playerScript.fail == 0 && !done)
        {
            transform.parent = null;
            rb2d.velocity = new Vector3(rb2d.velocity.x, -playerRb2d.velocity.y);
            GetComponent<Collider2D>().enabled = true;
            done = true;
        }

        if (playerScript.fail == 0)
        {
            // After a failure, it keeps sliding right at 7 units per second.
            transform.Translate(Vector3.right * Time.deltaTime * 7);
        }



        // A changed saved choice swaps the board, except in random mode (-1), which the next
        // branch handles.
        if (prefabIndex != PlayerPrefs.GetInt("skatenumber") - 500 && PlayerPrefs.GetInt("skatenumber") != -1)
        {
            foreach (Transform child in gameObject.transform)
            {
                //loop all inactive or active game objects and destroy
                Destroy(child.gameObject);
            }

            //change active index
            prefabIndex = PlayerPrefs.GetInt("skatenumber") - 500;

            Instantiate(listSkate[prefabIndex], transform.position, Quaternion.identity);
        }

        else if (PlayerPrefs.GetInt("skatenumber") == -1 && playerScript.menu == true)
        {

            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else if (timer <= 0)
            {

                    // Picks any list index; a locked pick leaves timer at 0, so another pick is
                    // tried on the next frame until an unlocked board turns up.
                    prefabIndex = Random.Range(0, this.listSkate.Count);

                // A board counts as unlocked when "unlock" plus its saved number holds that same
                // number, for example "unlock502" set to 502 for index 2.
                if (prefabIndex + 500 == PlayerPrefs.GetInt("unlock" + (prefabIndex + 500)))
                {
                    foreach (Transform child in gameObject.transform)
                    {
                        //loop all inactive or active game objects and destroy
                        Destroy(child.gameObject);
                    }
                    PlayerPrefs.SetInt("skaterandom", prefabIndex);
                    Instantiate(listSkate[prefabIndex], transform.position, Quaternion.identity);
                    timer = 1.4f;
                }


                    
                
            }


        }

    }
}
