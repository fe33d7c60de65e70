/*
 * Spawns pooled floor pieces ahead of the player, choosing among five inspector lists by a
 * difficulty level. The level comes from the saved average score and rises as the run's score
 * grows. The spawner moves itself forward whenever a floor lies below it. It counts down only
 * while ground is above it, and places the next piece when that count runs out. It also runs the
 * first-run tutorial sequence and, at the end of a run, saves the average and whether the tutorial
 * was beaten.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class FloorSpawn : MonoBehaviour {

    public List<GameObject> listMedium = new List<GameObject>();
    public List<GameObject> list = new List<GameObject>();
    public List<GameObject> listSeasy = new List<GameObject>();
    public List<GameObject> listSeasy01 = new List<GameObject>();
    public List<GameObject> listSeasy02 = new List<GameObject>();

    public int tutobeat;
    public bool tuto;
    public int difup;
    public GameObject dot1;
    public GameObject dot2;
    public GameObject dot3;
    public GameObject bone1;
    public GameObject bone2;
    public GameObject bone3;
    int tutocoins;
    private bool done;

    public Controller playerscript;
    public Recording recordscript;
    public Score scorescript;
    public int score;
    public int averagescore;
    /// <summary>
    /// Both masks are used by the two 5-unit raycasts in Update: floor is tested downward and
    /// ground upward.
    /// </summary>
    public LayerMask ground, floor;
    public int prefabIndex;
    public float distance;
    /// <summary>
    /// timeLeft is the live countdown and timer is the value it is reset to after each spawn; while
    /// no ground is above, it is held at timer * 2.
    /// </summary>
    public float timeLeft = 1;
    public float timer = 1;
    public int counter;
    bool ontop, ontime;
    GameObject obj;
    Object floorobject;
    private bool done2;
    private bool done3;

    void Start () {
        done = false;
        difup = 0;
        // On a first run the key is missing and reads 0, so the tutorial flag is cleared and the
        // average is treated as 80, which yields difficulty 0.
        averagescore = PlayerPrefs.GetInt("AVG");
        if (averagescore <= 20)
        {
            PlayerPrefs.SetInt("tutobeat", 0);
            averagescore = 80;
        }
        tutobeat = PlayerPrefs.GetInt("tutobeat");
        if (tutobeat == 1)
        {
            tuto = false;
        }
        // One run in ten starts at the easiest level whatever the average; otherwise an average of
        // 301 to 600 gives level 1 and anything above 600 gives level 2.
        if (Random.value > 0.9f)
        {
            difup = 0;
        }
        else if(averagescore > 600)
        {
            difup = 2;
        }
        else if(averagescore>300)
        {
            difup = 1;
        }
        else
        {
            difup = 0;
        }
        // tuto is set in the inspector and cleared above once the tutorial has been beaten; while
        // active it changes the score script's start time and shows the three hint dots.
        if (tuto)
        {
            scorescript.timestart = 11;
            dot1.SetActive(true);
            dot2.SetActive(true);
            dot3.SetActive(true);
        }
    }

    void Update ()
    {

        // Runs once per run, when the player's fail value is 0 and the recording timer is 0. It
        // reads the score copied on the previous frame.
        if (playerscript.fail == 0 && !done && recordscript.timer == 0)
        {
            if(score <= 0 && tutobeat == 0)
            {
                SceneManager.LoadScene("Easy_level");
            }
            else if(score > 0)
            {
                PlayerPrefs.SetInt("tutobeat", 1);
            }
            // New average is the mean of the old one and this run: 80 and 120 give 100.
            PlayerPrefs.SetInt("AVG",(averagescore + score)/2);
            done = true;
        }
        // Copied every frame, after the end-of-run check has already used last frame's value.
        score = scorescript.score;
        
        if (dot1.activeSelf && score > 0)
        {
            dot1.SetActive(false);
            dot2.SetActive(false);
            dot3.SetActive(false);
        }
        // Each threshold raises difficulty once. Because of the else, a score that jumps past 400
        // in one frame gets the second raise on the following frame.
        if(score > 200 && !done2)
        {
            difup = difup + 1;
            counter = 0;
            done2 = true;
        }
        else if(score > 400 && !done3)
        {
            difup = difup + 1;
            counter = 0;
            done3 = true;
        }

        Vector2 pos = new Vector2(transform.position.x, transform.position.y);
        // ontop: a floor piece is within 5 units below, so the spawner steps forward by distance
        // until it finds an empty spot.
        ontop = Physics2D.Raycast(pos, -Vector2.up, 5, floor);
        ontime = Physics2D.Raycast(pos, Vector2.up, 5, ground);

        if (ontop)
        {
            transform.position = new Vector3(transform.position.x + distance, transform.position.y, transform.position.z);
        }

        // Without ground overhead the countdown is held at twice the normal gap, so spawning only
        // counts down while ground is above.
        if (!ontime)
        {
            timeLeft = timer * 2;
        }

        if (ontime)
        {
            timeLeft -= Time.deltaTime;
        }

        // Tutorial ends after its seventh piece; counter is reset so the normal easy alternation
        // starts at listSeasy01.
        if(counter == 7 && tuto)
        {
            tuto = false;
            counter = 0;
        }

        // The bones appear once six tutorial pieces have been placed.
        if (counter == 6 && tuto)
        {
            bone1.SetActive(true);
            bone2.SetActive(true);
            bone3.SetActive(true);
        }


        if (difup == 0)
        {
            

            // Tutorial pieces come from listSeasy in fixed order, indexed by counter 0 to 6.
            if (timeLeft < 0 && counter < 7 && tuto)
            {
                prefabIndex = counter;
                obj = listSeasy[prefabIndex];
                // Pieces are pooled: if the chosen one is still active, nothing changes, and with
                // timeLeft still negative the same check runs again next frame.
                if (obj.activeSelf != true)
                {
                    obj.SetActive(true);
                    obj.transform.position = transform.position;
                    counter++;
                    timeLeft = timer;
                }
            }
            else if (timeLeft < 0 && !tuto && counter == 0)
            {
                // Outside the tutorial, easy mode alternates: counter 0 takes a random listSeasy01
                // piece, counter 1 a random listSeasy02 piece, then back to 0.
                prefabIndex = Random.Range(0, listSeasy01.Count);
                obj = listSeasy01[prefabIndex];
                if (obj.activeSelf != true)
                {
                    obj.SetActive(true);
                    obj.transform.position = transform.position;
                    counter++;
                    timeLeft = timer;
                }
            }
            else if (timeLeft < 0 && !tuto && counter == 1)
            {
                prefabIndex = Random.Range(0, listSeasy02.Count);
                obj = listSeasy02[prefabIndex];
                if (obj.activeSelf != true)
                {
                    obj.SetActive(true);
                    obj.transform.position = transform.position;
                    counter = 0;
                    timeLeft = timer;
                }
            }
        }
        else if(difup == 1 && timeLeft <= 0)
        {
            // Level 1 always places four plain pieces before any medium piece can appear.
            if(timeLeft < 0 && counter < 4)
            {
                prefabIndex = Random.Range(0, list.Count);
                obj = list[prefabIndex];
                if (obj.activeSelf != true)
                {
                    obj.SetActive(true);
                    obj.transform.position = transform.position;
                    counter++;
                    timeLeft = timer;
                }
            }
            else if (timeLeft < 0 && Random.value > 0.7 )
            {
                // Each branch draws its own Random.value, so per frame roughly 30% give a medium
                // piece (resetting counter), 49% a plain one, and 21% place nothing and retry next
                // frame.
                prefabIndex = Random.Range(0, listMedium.Count);
                obj = listMedium[prefabIndex];
                if (obj.activeSelf != true)
                {
                    obj.SetActive(true);
                    obj.transform.position = transform.position;
                    counter = 0;
                    timeLeft = timer;
                }
            }
            else if (timeLeft < 0 && Random.value <= 0.7)
            {
                prefabIndex = Random.Range(0, list.Count);
                obj = list[prefabIndex];
                if (obj.activeSelf != true)
                {
                    obj.SetActive(true);
                    obj.transform.position = transform.position;
                    counter++;
                    timeLeft = timer;
                }
            }
        }
        else if(difup >= 2 && timeLeft <= 0)
        {
            // Level 2 and above draw only from listMedium, one each time the countdown runs out.
            prefabIndex = Random.Range(0, listMedium.Count);
            obj = listMedium[prefabIndex];
            if (obj.activeSelf != true)
            {
                obj.SetActive(true);
                obj.transform.position = transform.position;
                counter = 0;
                timeLeft = timer;
            }
        }
    }
}
