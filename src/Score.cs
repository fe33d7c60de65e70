/*
 * Runs the in-game score, the coin total and a timed quest, and keeps their state in PlayerPrefs.
 * Start loads saved coins, high score, quest progress and the quest deadline, then picks a
 * duration tier and point goal from how many timers have been started. During a run, Update turns
 * elapsed time into score. After a failure or in the menu, it adds the score to quest progress,
 * animates the progress bar, counts the deadline down and unlocks the reward once the goal is met.
 * GetTimer starts a new deadline, and GetReward pays out and clears the quest.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    /// <summary>
    /// Count of quest timers started so far, saved under "timernumber"; Start and GetTimer use it
    /// to pick the tier.
    /// </summary>
    public int timernumber;
    /// <summary>
    /// Delay in seconds before scoring begins; Update counts it down and then sets it to exactly 0,
    /// which the scoring check needs.
    /// </summary>
    public float timestart = .75f;
    GiftMove giftscript;
    public GameObject reward;
    public int day;
    public Text datetext;
    public DateTime target;
    string questnextday;
    string questday;
    public GameObject record;
    Recording recordscript;
    Loading loadingscript;
    public GameObject loading;
    /// <summary>
    /// hours, minutes and seconds hold the length of the next timer for the current tier, not a
    /// clock time.
    /// </summary>
    public int hours = 11;
    public int minutes;
    public int seconds;
    /// <summary>
    /// Deadline in seconds since midnight; it can exceed 86400 when a timer runs past midnight, and
    /// Update pulls it back by one day once the date changes.
    /// </summary>
    public int targetSec;
    public int timer;
    public Slider progressbar;
    bool doneQ;
    public int highscore;
    int oldscore;
    public int score;
    int oldcoins;
    public int coins;
    public int quest;
    public Text highscoretext;
    float scoreFloat;
    public Text scoretext;
    public Text cointext;
    public Text questtext;
    public GameObject questtextobj;
    Controller playerScript;
    public GameObject player;
    public Button questbar;
    public Button questtimer;
    public int questmax;
    /// <summary>
    /// Progress shown on the bar; it climbs toward quest frame by frame instead of jumping.
    /// </summary>
    public int questshow;
    public GameObject opentext;
    bool done;
    public float timepass;
    string timehours;
    string timeminutes;
    string timeseconds;
    GameObject btn;
    AudioSource btnsnd;
    public GameObject fillup;
    public AudioSource fillupsnd;
    public AudioSource fillupreward;
    public GameObject music;
    public GameObject Ads;
    Ads AdsScript;

    void Start()
    {

        btn = GameObject.FindGameObjectWithTag("buttonsound");
        btnsnd = btn.GetComponent<AudioSource>();

        giftscript = reward.GetComponent<GiftMove>();

        recordscript = record.GetComponent<Recording>();

        AdsScript = Ads.GetComponent<Ads>();

        targetSec = PlayerPrefs.GetInt("QuestTimer");

        highscore = PlayerPrefs.GetInt("HighScore");

        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<Controller>();

        coins = PlayerPrefs.GetInt("Coins");

        done = false;

        quest = PlayerPrefs.GetInt("Quest");
        questshow = quest;

        questnextday = PlayerPrefs.GetString("QuestNextDay");
        questday = DateTime.Today.ToString();

        progressbar.gameObject.SetActive(false);

        oldcoins = coins;

        loadingscript = loading.GetComponent<Loading>();

        highscoretext.text = highscore.ToString();
        scoretext.text = score.ToString();
        cointext.text = coins.ToString();


        day = PlayerPrefs.GetInt("Day");

        timernumber = PlayerPrefs.GetInt("timernumber");

        // Tier table: 0 timers started gives 3 minutes and a 50-point goal, 1–2 give 10 minutes
        // and 100, 3–4 give 1 hour and 500, 5–6 give 2 hours and 1000, and more give 6 hours and
        // 1000. A negative saved count falls into the 10-minute branch. GetTimer repeats this
        // table, so both must change together.
        if (timernumber == 0)
        {
            hours = 0;
            minutes = 3;
            seconds = 0;
            AdsScript.adwtch = 1;
            PlayerPrefs.SetInt("ADWTCH", AdsScript.adwtch);
            questmax = 50;
        }
        else if (timernumber <= 2)
        {
            hours = 0;
            minutes = 10;
            seconds = 0;
            questmax = 100;
        }
        else if (timernumber <= 4)
        {
            hours = 1;
            minutes = 0;
            seconds = 0;
            questmax = 500;
        }
        else if (timernumber <= 6)
        {
            hours = 2;
            minutes = 0;
            seconds = 0;
            questmax = 1000;
        }
        else if (timernumber > 6)
        {
            hours = 6;
            minutes = 0;
            seconds = 0;
            questmax = 1000;
        }

        progressbar.maxValue = questmax;
        progressbar.value = quest;
    }

    /// <summary>
    /// Pays the quest reward: plays gift animation 0, adds 500 coins, and clears saved quest
    /// progress and the bar.
    /// </summary>
    public void GetReward()
    {
        btnsnd.Play();

        giftscript.number = 0;
        reward.SetActive(true);
        giftscript.enabled = true;
        coins = coins + 500;
        PlayerPrefs.SetInt("Coins", coins);
        PlayerPrefs.SetInt("Quest", 0);
        questshow = 0;
        progressbar.value = 0;
        questbar.gameObject.SetActive(false);



    }

    /// <summary>
    /// Starts a quest cooldown with the tier picked by the previous selection, then advances the
    /// counter so the next call uses the following tier.
    /// </summary>
    public void GetTimer()
    {

        if (AdsScript.adwtch == 1)
        {
            AdsScript.adwtch = AdsScript.adwtch + 1;
            PlayerPrefs.SetInt("ADWTCH", AdsScript.adwtch);
        }

        questnextday = DateTime.Today.AddDays(1).ToString();
        // Deadline is now plus the duration, in seconds since midnight, with no wrap: started at
        // 23:00 on the 6-hour tier it is (23+6)*3600 = 104400. The next day, Update subtracts
        // 86400 to get 18000, which is 05:00.
        targetSec = ((DateTime.Now.Hour + hours) * 60 * 60) + ((DateTime.Now.Minute + minutes) * 60) + (DateTime.Now.Second + seconds);

        PlayerPrefs.SetInt("QuestTimer", targetSec);
        PlayerPrefs.SetString("QuestNextDay", questnextday);
        // Day of month is saved so Update can tell whether the deadline was set today or
        // yesterday.
        PlayerPrefs.SetInt("Day", DateTime.Now.Day);

        // The counter is incremented before the tier is picked, so the zero branch below cannot
        // run here.
        timernumber = timernumber + 1;
        PlayerPrefs.SetInt("timernumber", timernumber);

        if (timernumber == 0)
        {
            hours = 0;
            minutes = 3;
            seconds = 0;
            AdsScript.adwtch = 2;
            questmax = 50;
        }
        else if (timernumber <= 2)
        {
            hours = 0;
            minutes = 10;
            seconds = 0;
            questmax = 100;
        }
        else if (timernumber <= 4)
        {
            hours = 1;
            minutes = 0;
            seconds = 0;
            questmax = 500;
        }
        else if (timernumber <= 6)
        {
            hours = 2;
            minutes = 0;
            seconds = 0;
            questmax = 1000;
        }
        else if (timernumber > 6)
        {
            hours = 6;
            minutes = 0;
            seconds = 0;
            questmax = 1000;
        }
    }

    /// <summary>
    /// Grants 2500 coins with gift animation 4, and clears the ad flags and money button the same
    /// way as the 100-coin ad reward in Update.
    /// </summary>
    public void GetBigGift()
    {

        giftscript.number = 4;
        reward.SetActive(true);
        giftscript.enabled = true;
        coins = coins + 2500;
        PlayerPrefs.SetInt("Coins", coins);
        AdsScript.AdWatched2 = false;
        AdsScript.adwtch2 = true;
        AdsScript.MoneyButton.gameObject.SetActive(false);

    }

    void Update()
    {


        // Coin label is refreshed only when the value changes, tracked through oldcoins.
        if (oldcoins != coins)
        {
            cointext.text = coins.ToString();
            oldcoins = coins;
        }

        // After a failure, coins are written back only when the saved value differs and the
        // "tutobeat" flag is 1.
        if (playerScript.fail == 0 && (coins != PlayerPrefs.GetInt("Coins")) && (PlayerPrefs.GetInt("tutobeat") == 1))
        {
            PlayerPrefs.SetInt("Coins", coins);
        }

        if (oldscore != score)
        {
            scoretext.text = score.ToString();
            oldscore = score;
        }

        // Counts the start delay down and then sets it to 0, so the exact comparison with 0 below
        // becomes true once the delay ends.
        if (timestart > 0)
        {
            timestart -= Time.deltaTime;
        }
        else if (timestart <= 0)
        {
            timestart = 0;
        }

        if (timestart == 0 && !playerScript.menu)
        {
            // Score grows by fail × 7 per second: with fail at 0 nothing is added, and with fail
            // at 1 a 10-second run gives 70 points. Adding to a float and rounding keeps fractions
            // from being lost across frames.
            scoreFloat += Time.deltaTime * playerScript.fail * 7;
            score = (int)Mathf.Round(scoreFloat);

            if (!music.activeSelf)
            {
                if (playerScript.fail == 1)
                {
                    music.SetActive(true);
                }
            }
        }



        if (playerScript.fail == 0 || playerScript.menu)
        {
            questday = DateTime.Today.ToString();
            day = PlayerPrefs.GetInt("Day");

            // Compares day-of-month numbers: a deadline saved today or yesterday is kept, and any
            // older one is set to 0 so it reads as expired. Across a month end, a saved 31 and a
            // current 1 does not match 32, so the deadline is cleared.
            if (DateTime.Now.Day != day)
            {
                if (DateTime.Now.Day != day + 1)
                {
                    targetSec = 0;
                    PlayerPrefs.SetInt("QuestTimer", targetSec);

                }
            }
        }

        // Once the date reaches the saved next-day string, the deadline moves back 86400 seconds
        // so it stays relative to the new midnight. The next rollover date and the ad counter are
        // then reset and saved.
        if (questday == questnextday)
        {
            targetSec = targetSec - 86400;
            questnextday = DateTime.Today.AddDays(1).ToString();
            AdsScript.adwtch = 0;
            PlayerPrefs.SetInt("ADWTCH", 0);
            PlayerPrefs.SetString("QuestNextDay", questnextday);
            PlayerPrefs.SetInt("QuestTimer", targetSec);
        }




        // Handles an ad completed through the Ads component: 100 coins and gift animation 1, then
        // AdWatched2 is cleared so the grant happens once per ad.
        if (AdsScript.AdWatched2)
        {
            giftscript.number = 1;
            reward.SetActive(true);
            giftscript.enabled = true;
            coins = coins + 100;
            PlayerPrefs.SetInt("Coins", coins);
            AdsScript.AdWatched2 = false;
            AdsScript.adwtch2 = true;
            AdsScript.MoneyButton.gameObject.SetActive(false);
        }

        // Remaining time is recomputed only in the menu or after a failure; during a run, timer
        // keeps its last value.
        if (playerScript.fail == 0 || playerScript.menu)
        {
            timer = getSecondsLeft(0, 0, 0);
            // Splits the seconds with integer division: 3725 gives hours 1, minutes 62 − 60 = 2
            // shown as "02", and seconds 5 shown as "05".
            timehours = Mathf.Floor(timer / 3600).ToString("0");
            timeminutes = Mathf.Floor(timer / 60 - Mathf.Floor(timer / 3600) * 60).ToString("00");
            timeseconds = Mathf.Floor(timer % 60).ToString("00");
        }


        // While the saved "Adwatched" flag is 1, each frame takes 100 seconds off the deadline;
        // the flag is cleared below once the timer runs out.
        if (PlayerPrefs.GetInt("Adwatched") == 1)
        {
            targetSec = targetSec - 100;
        }


        if (timer > 0)
        {

            // Above one hour the label shows hours and minutes (3725 → "1h02m"); otherwise it
            // shows minutes and seconds.
            if (timer > 3600)
            {
                datetext.text = timehours + "h" + timeminutes + "m";
            }
            else
            {
                datetext.text = timeminutes + "m" + timeseconds + "s";
            }


            loadingscript.enabled = true;

            progressbar.gameObject.SetActive(false);

            questtext.text = null;

            // During the cooldown, in-memory progress stays at 0, so the bar cannot fill until the
            // timer has expired.
            quest = 0;
            questshow = 0;

        }
        else if (timer <= 0 && playerScript.menu || timer <= 0 && playerScript.fail == 0)
        {

            datetext.text = null;

            // Expired timer: shows how many points are still needed and clears the saved ad flag
            // and deadline.
            questtext.text = (questmax - questshow).ToString();

            loadingscript.enabled = true;

            PlayerPrefs.SetInt("Adwatched", 0);

            PlayerPrefs.SetInt("QuestTimer", 0);
        }

        // After a failure with no cooldown, the run's score is added to quest progress and saved;
        // done limits this to once per scene.
        if (playerScript.fail == 0 && !done && timer <= 0)
        {
            quest = quest + score;
            PlayerPrefs.SetInt("Quest", quest);
            done = true;
        }

        if (playerScript.fail == 0 && quest < questmax || playerScript.menu && quest < questmax)
        {
            questbar.interactable = false;
            opentext.SetActive(false);
        }

        // Progress bar and quest bar appear once the cooldown is over, and after a failure only
        // once the Recording component's timer has also run out; otherwise the countdown button is
        // shown.
        if (playerScript.fail == 0 && timer <= 0 && recordscript.timer <= 0 || playerScript.menu && timer <= 0)
        {
            if (questshow < questmax)
            {
                questtextobj.SetActive(true);
            }

            questtimer.gameObject.SetActive(false);
            progressbar.gameObject.SetActive(true);
            questbar.gameObject.SetActive(true);

            if (AdsScript.adwtch == 2)
            {
                AdsScript.adwtch = 0;
                PlayerPrefs.SetInt("ADWTCH", 0);
            }
        }

        else if (playerScript.fail == 0 && timer > 0 && recordscript.timer <= 0 || playerScript.menu && timer > 0)
        {
            questtimer.gameObject.SetActive(true);

        }

        // Animates the bar: timepass grows by twice deltaTime each frame and its rounded value is
        // added, so the fill starts slowly and speeds up. Any overshoot past quest is clamped by
        // the branch below on the next frame, which also hides the fill effect.
        if (playerScript.fail == 0 && questshow < quest && recordscript.timer <= 0)
        {

            timepass = timepass + Time.deltaTime + Time.deltaTime;

            questshow = questshow + (Mathf.RoundToInt(timepass));

            progressbar.value = questshow;

            if (!fillup.activeSelf)
            {
                if (questtextobj.activeSelf)
                {
                    fillup.SetActive(true);
                }
            }


        }

        else if (questshow >= quest)
        {
            questshow = quest;
            fillup.SetActive(false);
        }







        // Goal reached with no cooldown: plays the reward sound, replaces the remaining-points
        // text with the open prompt and makes the quest bar clickable; doneQ limits this to once.
        if (questshow >= questmax && timer <= 0 && !doneQ && playerScript.fail == 0 || questshow >= questmax && timer <= 0 && !doneQ && playerScript.menu)
        {
            fillupreward.Play();

            loadingscript.enabled = true;
            questtext.text = null;
            questtextobj.SetActive(false);
            opentext.SetActive(true);
            questbar.interactable = true;
            PlayerPrefs.SetInt("Coins", coins);
            PlayerPrefs.SetInt("Quest", quest);
            fillup.SetActive(false);
            doneQ = true;
        }

        // Each time the score beats the saved best after a failure, the new best is saved and sent
        // to both leaderboard calls.
        if (highscore < score && playerScript.fail == 0)
        {

            highscore = score;
            PlayerPrefs.SetInt("HighScore", highscore);

            KongregateAPI.Submit("Leaderboard", highscore);

            Social.ReportScore(highscore, "YOUR_LEADERBOARD_ID", (bool success) =>
            {
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
            });


        }

    }

    /// <summary>
    /// Returns targetSec minus the current seconds since midnight, so a value of 0 or less means
    /// expired. With targetSec 104400 at 23:30 (84600), it returns 19800.
    /// </summary>
    public int getSecondsLeft(int hours, int minutes, int seconds)
    {
        DateTime currentTime = DateTime.Now;
        int currentSeconds = (currentTime.Hour * 60 * 60) + (currentTime.Minute * 60) + currentTime.Second;
        int secondsLeft = targetSec - currentSeconds;
        return secondsLeft;
    }
}
