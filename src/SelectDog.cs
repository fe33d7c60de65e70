/*
 * Drives one dog choice button: clicking it saves its number as the chosen dog, and each frame it
 * tints itself from saved prefs. The chosen dog is gold and disabled, and an unlocked one is
 * bright and clickable.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectDog : MonoBehaviour {
    public int number;
    public Button thisbutton;
    public bool unlock;
    SpriteRenderer childrender;
    public GameObject child;
    Image sprt;
    GameObject btn;
    AudioSource btnsnd;

    public void Selection(int dognumber)
    {
            btnsnd.pitch = 1f;
            btnsnd.Play();
        
        PlayerPrefs.SetInt("dognumber", dognumber);
    }

    void Start () {

        btn = GameObject.FindGameObjectWithTag("buttonsound");
        btnsnd = btn.GetComponent<AudioSource>();

        childrender = child.GetComponent<SpriteRenderer>();

        sprt = GetComponent<Image>();
        // Locked and unselected buttons keep these dim colors, since Update only recolors chosen
        // or unlocked ones.
        sprt.color = new Color(0.5f, 0.5f, 0.5f, 1);
        childrender.color = new Color(.7f, .7f, .7f, .3f);
    }

    void Update () {

        if (PlayerPrefs.GetInt("dognumber") == number)
        {
            
            thisbutton.interactable = false;
            sprt.color = new Color(.8f, .7f, 0);
            childrender.color = new Color(.8f, .8f, .8f, 0.9f);
        }

        else if (unlock)
        {
            thisbutton.interactable = true;
            
            sprt.color = new Color(1f, 1f, 1f);
            childrender.color = new Color(1f, 1f, 1f);
        }


        // An unlock is saved under "unlock" plus the number, holding the number itself; once seen,
        // it stays true for this object.
        if (PlayerPrefs.GetInt("unlock" + number) == number)
        {
            unlock = true;
        }
    }


    
}
