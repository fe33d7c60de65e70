/*
 * Runs the paid gacha: SetUnlock takes 500 coins and calls GetGift. GetGift rolls a dog or skate
 * prize, saves it as unlocked and starts the open animation. After a countdown, Update hands the
 * prize to the GiftMove script on reward and shows it. The prize count is saved, and it sets the
 * skate chance for the pulls after it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Gatcha : MonoBehaviour {

    public Purchaser purchaseScript;
    public float gachachance;
    public int gachaprizenumber;
    public GameObject newtext;
    public GameObject reward;
    GiftMove giftscript;
    public Animator gachaanim;
    public SwipeScreen swipy;
    public GameObject cam;
    public Transform gachapos;
    public float skatedog;
    public GameObject Event;
    int numberreward;
    int numbergacha;
    public int number;
    private bool opengacha;
    private Score score;
    private GameObject scoreObject;
    private float timer;
    public float timeup;
    public AudioSource btnfail;
    GameObject btn;
    AudioSource btnsnd;
    public AudioSource gachasnd;

    public void GetGift()
    {
        gachasnd.Play();
        btnsnd.pitch = 0.3f;
        btnsnd.Play();
        cam.transform.position = gachapos.position;
        // Prize type roll: at or above gachachance gives a dog, below it a skate. With gachachance
        // 0 the roll always gives a dog.
        skatedog = Random.value;
        if(skatedog >= gachachance)
        {
            // Random.Range on ints excludes the maximum, so dogs are 1 to 39 and skates 501 to
            // 539. Either way the list index is 0 to 38.
            number = Random.Range(1, 40);
            // GiftMove reads 2 as the dog list and 3 as the skate list.
            numbergacha = 2;
            numberreward = number - 1;
        }
        else
        {
            number = Random.Range(501, 540);
            numbergacha = 3;
            numberreward = number - 501;
        }

        gachaprizenumber = gachaprizenumber + 1;
        // Unlocked prizes are saved under their own number, and a missing key reads 0, which no
        // prize uses, so a mismatch means the prize is new.
        if (number != PlayerPrefs.GetInt("unlock" + number))
        {
            newtext.SetActive(true); 
        }
        PlayerPrefs.SetInt("gachaprize", gachaprizenumber);
        PlayerPrefs.SetInt("unlock" + number, number);
        // The count rises before this check, so the first three pulls are always dogs and from the
        // fourth on the chance is 50%.
        if (gachaprizenumber <= 2)
        {
            gachachance = 0;
        }
        else if(gachaprizenumber > 2)
        {
            gachachance = 0.5f;
        }
        gachaanim.SetBool("open", true);
        opengacha = true;
    }

    public void SetUnlock()
    {
        // The gift is granted before the 500 coins are taken and saved; with too few coins only
        // the fail sound plays.
        if (score.coins >= 500)
        {
            swipy.enabled = false;
            Event.SetActive(false);
            GetGift();
            score.coins = score.coins - 500;
            PlayerPrefs.SetInt("Coins", score.coins);
        }
        else
        {
            btnfail.Play();
        }
    }


    void Start()
    {
        btn = GameObject.FindGameObjectWithTag("buttonsound");
        btnsnd = btn.GetComponent<AudioSource>();
        scoreObject = GameObject.FindGameObjectWithTag("Score");
        score = scoreObject.GetComponent<Score>();
        PlayerPrefs.SetInt("unlock" + 0,0);
        PlayerPrefs.SetInt("unlock" + 500, 500);
        gachaprizenumber = PlayerPrefs.GetInt("gachaprize");
        giftscript = reward.GetComponent<GiftMove>();
        timer = timeup;
        if (gachaprizenumber <= 2)
        {
            gachachance = 0;
        }
        else if (gachaprizenumber > 2)
        {
            gachachance = 0.5f;
        }
    }

    void Update()
    {
        if (opengacha)
        {
            // Counts down 0.1 per frame from timeup while the gacha is open; at 0 the prize is
            // passed to GiftMove and revealed.
            timer -= 0.1f;
        }
        if (timer <= 0)
        {
            gachaanim.SetBool("open", false);
            opengacha = false;
            timer = timeup;
            giftscript.number2 = numberreward;
            giftscript.number = numbergacha;
            reward.SetActive(true);
            giftscript.enabled = true;
        }
    }
}
