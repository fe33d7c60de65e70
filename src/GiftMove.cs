/*
 * Plays the gift reveal. On enable it picks which item to show from number and number2 and slides
 * the pack in. A first click opens it, and a countdown swaps the pack for the reward. A second
 * click sends the reward upward while fading it out. Once fully transparent it hides the shown
 * items, restores sound, swiping and the Event object, and disables itself.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GiftMove : MonoBehaviour {

    public bool menu;
    public SwipeScreen swipy;
    public SpriteRenderer sprtrdr;
    public Transform posi;
    public Transform popo;
    public Transform rewardstart;
    public GameObject Event;
    private bool enable;
    private bool movereward;
    public GameObject pack;
    public GameObject reward;
    public GameObject newtext;
    public Animator packanim;
    public int number2;
    public int number;
    public int number3;
    private bool done;
    public float timeup;
    private float startTime;
    public AudioSource ballsnd;
    public AudioSource opensnd;
    public AudioSource ambientsnd;

    public List<GameObject> listGifts = new List<GameObject>();
    public List<GameObject> listRewards = new List<GameObject>();
    public List<GameObject> listDogs = new List<GameObject>();
    public List<GameObject> listSkates = new List<GameObject>();

    float timer = 6;

	void Start ()
    {
        timer = timeup;
    }

    void OnEnable()
    {
        ambientsnd.volume = 0.1f;
        swipy.enabled = false;
        listGifts[number].SetActive(true);
        // number 0, 1 or 4 shows the fixed reward of that index; 2 and 3 use number2 as the index
        // into the dog or skate list.
        if (number < 2 || number == 4)
        {
            listRewards[number].SetActive(true);
        }
        else if(number == 2)
        {
            listDogs[number2].SetActive(true);
        }
        else if (number == 3)
        {
            listSkates[number2].SetActive(true);
        }
        done = false;
        movereward = false;
        enable = false;
        // Clears any trigger left from a previous reveal so the animation does not fire before the
        // click.
        packanim.ResetTrigger("open");
        timer = timeup;
        reward.transform.position = rewardstart.position;
        pack.SetActive(true);
        reward.SetActive(false);
        Event.SetActive(false);
        pack.transform.position = posi.position;
        // The last reveal faded the reward out; it starts opaque again.
        sprtrdr.color = new Color(1, 1, 1, 1);
    }

    void OnMouseDown()
    {
        // The first click only counts once the pack has reached popo; the delayed sound plays only
        // for dog and skate prizes.
        if(pack.transform.position == popo.position && !enable)
        {
            packanim.SetTrigger("open");
            opensnd.Play();
            if(number == 2 || number == 3)
            {
                ballsnd.PlayDelayed(1.3f);
            }
            enable = true;
        }
        else if (enable && !done && timer <= -7)
        {
            done = true;
            movereward = true;
            startTime = Time.time;
        }
    }
    void Update () {
        if (pack.transform.position != popo.position)
        {
            // The pack slides toward popo at 0.5 units per frame.
            pack.transform.position = Vector3.MoveTowards(pack.transform.position, popo.position, 0.5f);
        }
        // From timeup the timer falls 0.1 per frame; with timeup 6 the reward appears after 60
        // frames and a second click is allowed 70 frames later.
        if (enable && timer > -7)
        {
            timer -= 0.1f;
        }
        if (timer <= 0)
        {
            pack.SetActive(false);
            reward.SetActive(true);
        }
        if(timer <= -7)
        {
            timer = -7;
        }
        if (movereward)
        {
            reward.transform.Translate(Vector3.up * 30 * Time.deltaTime);
            float t = (Time.time - startTime) / 1;
            // SmoothStep clamps t, so alpha reaches exactly 0 one second after the second click.
            sprtrdr.color = new Color(1, 1, 1, (Mathf.SmoothStep(1, 0, t)));


        }

        // The alpha reset in OnEnable keeps this from closing the reveal on its first frame.
        if(sprtrdr.color == new Color(1, 1, 1, 0))
        {
            listGifts[number].SetActive(false);
            if (number < 2 || number == 4)
            {
                listRewards[number].SetActive(false);
            }
            else if (number == 2)
            {
                listDogs[number2].SetActive(false);
            }
            else if (number == 3)
            {
                listSkates[number2].SetActive(false);
            }
            ambientsnd.volume = 1f;
            if (menu)
            {
                // Swiping is restored only when this reveal runs from the menu.
                swipy.enabled = true;
            }
            if (newtext.activeSelf)
            {
                newtext.SetActive(false);
            }
            Event.SetActive(true);
            this.enabled = false;
            gameObject.SetActive(false);
        }
    }
}
