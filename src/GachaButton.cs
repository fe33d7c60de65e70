/*
 * Slides a purchase button onto the screen from an offscreen spot when the camera is at campos and
 * the player has fewer than 500 coins. The saved timernumber value must also exceed 2, the swipe
 * screen must be enabled and the Purchaser must report init. It slides the button back away when
 * the camera returns to its start or the player has 500 coins or more. After a level load, the
 * button's click is wired to buy a consumable and disable swiping.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaButton : MonoBehaviour {

	public Vector3 vect;
	public SwipeScreen swipy;
	public GameObject cam;
    public Camera camy;
    public Transform campos;
    public Transform camstartpos;
	public Score scorescript;
	int number;
    public Button button;
    public GameObject purchase;
    public Purchaser purchaseScript;
	Vector3 startpos;
	Vector3 awaypos;
    float timer;

    void Start()
	{
        timer = 1;
		startpos = transform.position;
        // Offscreen spot: 10 units right of the start position and at z -20.
        awaypos = new Vector3(startpos.x + 10, startpos.y, -20);
        gameObject.transform.position = awaypos;
        number = PlayerPrefs.GetInt("timernumber");
        purchase = GameObject.FindGameObjectWithTag("purchase");
        purchaseScript = purchase.GetComponent<Purchaser>();
    }

    void OnLevelWasLoaded()
    {
        // The Purchaser is looked up by tag again after a level load before a listener is
        // attached.
        purchase = GameObject.FindGameObjectWithTag("purchase");
        purchaseScript = purchase.GetComponent<Purchaser>();
        button.onClick.AddListener(() =>
        {
            purchaseScript.BuyConsumable();
            purchaseScript.DisableSwipe();
        });
        Debug.Log("ca marche");
    }
	
	void Update()
	{
        // The on-screen target follows the viewport point vect, so it is recomputed whenever the
        // camera sits at campos.
        if (cam.transform.position == campos.position && startpos != camy.ViewportToWorldPoint(vect))
        {
            startpos = camy.ViewportToWorldPoint(vect);
        }
        if (swipy.enabled && scorescript.coins < 500 && number > 2 && cam.transform.position == campos.position && gameObject.transform.position != startpos && purchaseScript.init)
        {
            // The timer drops 0.1 per frame, so the slide-in begins after about ten frames.
            timer -= 0.1f;
            if (timer <= 0)
            {
                gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, startpos, 2);
            }
		}
        else if (gameObject.transform.position != awaypos && cam.transform.position == camstartpos.position || scorescript.coins >= 500 && gameObject.transform.position != awaypos)
        {
            timer = 1;
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, awaypos, 1);
        }
        
	}
}
