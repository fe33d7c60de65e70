/*
 * Checks the quest bar, its cooldown tiers, the day rollover of saved timers, the prompts after a
 * run and the rewards given for ads, in both the level and the menu. Timers are saved in
 * PlayerPrefs as seconds since midnight. Tests compare them with Game.Now and allow a few seconds
 * of slack for the frames that run first. Ads.rdm is overwritten after the first 0.02 s of play to
 * choose which prompt follows a run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The quest, the ads and double coins: J8 to J10, and Score's and Ads' rules.</summary>
public class QuestTests
{
    [Fact]
    public void RunsFillTheQuestAndTheOpenBarPaysAndStartsTheNextCooldown()
    {
        Game.Load("Easy_level", ("tutobeat", 1), ("AVG", 100), ("Quest", 40));
        Game.Run("wait 30");
        // The run's score is added to the 40 quest points already saved.
        Assert.Equal(40 + Game.Score.score, PlayerPrefs.GetInt("Quest"));
        Assert.True(Game.Get<Button>("QuestBar").interactable);
        Assert.True(Game.Obj("OpenText").activeSelf);
        Assert.True(Game.Obj("Loading").transform.rotation.eulerAngles.z < 0);
        bool blinked = false;
        for (int i = 0; i < 40; i++)
        {
            Game.Run("wait 0.02");
            // Within 0.8 s the open bar blinks to the (1, 0.5, 0.5) tint at least once.
            blinked |= Game.Get<Image>("QuestBar").color == new Color(1, 0.5f, 0.5f);
        }
        Assert.True(blinked);
        int coins = Game.Score.coins;
        Game.Run("click QuestBar", "wait 0.1");
        // Opening the full bar pays 500 coins and shows gift number 0. It raises timernumber to 1
        // and starts the first tier's cooldown of 180 s, shown as 02m or 03m with seconds.
        Assert.Equal(coins + 500, PlayerPrefs.GetInt("Coins"));
        Assert.True(Game.Obj("Reward").activeSelf);
        Assert.Equal(0, Game.Get<GiftMove>("Reward").number);
        Assert.Equal(1, PlayerPrefs.GetInt("timernumber"));
        Assert.InRange(PlayerPrefs.GetInt("QuestTimer") - Game.Now, 175, 180);
        Assert.Matches("^0[23]m[0-5][0-9]s$", Game.Get<Text>("DateText").text);
        Assert.True(Game.Obj("QuestTimer").activeSelf);
    }

    [Theory]
    [InlineData(0, 180, 50, 600, 100)]
    [InlineData(2, 600, 100, 3600, 500)]
    [InlineData(4, 3600, 500, 7200, 1000)]
    [InlineData(6, 7200, 1000, 21600, 1000)]
    [InlineData(7, 21600, 1000, 21600, 1000)]
    public void TheCooldownTierFollowsTheQuestsDone(int timernumber, int cooldown, int questmax, int nextCooldown, int nextQuestmax)
    {
        // Each row gives the tier for a timernumber. For example, timernumber 2 means questmax 100
        // and a 600 s cooldown. Its next tier is 3600 s with questmax 500. The tier of 21600 s and
        // 1000 repeats from timernumber 7 on.
        Game.Load("Menu", ("timernumber", timernumber));
        Game.Run("wait 0.02");
        var score = Game.Score;
        Assert.Equal(questmax, score.questmax);
        // GetTimer sets the saved cooldown for the current tier. It then moves hours, minutes and
        // questmax on to the next tier.
        score.GetTimer();
        Assert.InRange(PlayerPrefs.GetInt("QuestTimer") - Game.Now, cooldown - 5, cooldown);
        Assert.Equal(nextCooldown, score.hours * 3600 + score.minutes * 60);
        Assert.Equal(nextQuestmax, score.questmax);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(2, false)]
    public void ACooldownSavedBeforeYesterdayIsCleared(int daysAgo, bool kept)
    {
        int target = Game.Now + 600;
        // A timer saved with today's day is kept, while one saved two days back is cleared to 0.
        Game.Load("Menu", ("timernumber", 1), ("QuestTimer", target), ("Day", DateTime.Now.AddDays(-daysAgo).Day));
        Game.Run("wait 0.02");
        Assert.Equal(kept ? target : 0, PlayerPrefs.GetInt("QuestTimer"));
    }

    [Fact]
    public void OnTheNextDayTheCooldownShiftsBackADay()
    {
        int target = Game.Now + 600;
        // The timer is saved one day ahead, at target + 86400 s.
        Game.Load("Menu", ("timernumber", 1), ("QuestTimer", target + 86400), ("Day", DateTime.Now.Day), ("ADWTCH", 2));
        // This is set after Load, because Load clears all prefs first.
        PlayerPrefs.SetString("QuestNextDay", DateTime.Today.ToString());
        Game.Run("wait 0.02");
        // Once the saved next day has come, the timer moves back by 86400 s and the next day moves
        // on to tomorrow. The count of ads watched is also reset to 0.
        Assert.Equal(target, PlayerPrefs.GetInt("QuestTimer"));
        Assert.Equal(DateTime.Today.AddDays(1).ToString(), PlayerPrefs.GetString("QuestNextDay"));
        Assert.Equal(0, PlayerPrefs.GetInt("ADWTCH"));
    }

    [Fact]
    public void AfterARunTheMoneyAdPaysAHundredCoins()
    {
        Game.Load("Easy_level", ("tutobeat", 1), ("AVG", 100), ("timernumber", 2));
        Game.Run("wait 30");
        int coins = Game.Score.coins;
        // After a run with timernumber 2, the money prompt plays a rewarded video and logs its
        // first count. It pays 100 coins as gift number 1 and then hides the button.
        var output = Game.Run("click MoneyButton", "wait 0.02");
        Assert.Contains("Supersonic: rewarded video Gift shown", output);
        Assert.Contains("Analytics.CustomEvent numberGiftAd numberGiftAd=1", output);
        Assert.Equal(coins + 100, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, Game.Get<GiftMove>("Reward").number);
        Assert.False(Game.Obj("MoneyButton").activeSelf);
    }

    [Fact]
    public void TheRatePromptOpensTheStorePageAndPaysLater()
    {
        Game.Load("Easy_level", ("tutobeat", 1), ("AVG", 100), ("timernumber", 2));
        Game.Run("wait 0.02");
        Game.Get<Ads>("Ads").rdm = 0.9f;
        Game.Run("wait 30");
        int coins = Game.Score.coins;
        // Opening the store page pays nothing at first. The 100 coins arrive within 0.6 s, and
        // rate is saved as 1.
        Assert.Contains("Application.OpenURL market://", Game.Run("click RateButton"));
        Assert.Equal(coins, Game.Score.coins);
        Game.Run("wait 0.6");
        Assert.Equal(coins + 100, Game.Score.coins);
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
    }

    [Theory]
    [InlineData(2, 0, 0.5f, "MoneyButton")]
    [InlineData(1, 500, 0.5f, "GachaPrompt")]
    [InlineData(2, 500, 0.9f, "GachaPrompt")]
    [InlineData(2, 0, 0.9f, "RateButton")]
    [InlineData(1, 0, 0.9f, null)]
    public void OnlyOnePromptShowsAfterARunMoneyFirstThenGachaThenRate(int timernumber, int coins, float rdm, string shown)
    {
        // 500 coins bring up the gacha prompt whatever rdm is. Without them, timernumber 2 shows
        // money at rdm 0.5 and rate at 0.9. With timernumber 1 and rdm 0.9 no prompt shows.
        Game.Load("Easy_level", ("tutobeat", 1), ("AVG", 100), ("timernumber", timernumber), ("Coins", coins));
        Game.Run("wait 0.02");
        Game.Get<Ads>("Ads").rdm = rdm;
        Game.Run("wait 30");
        foreach (var prompt in new[] { "MoneyButton", "GachaPrompt", "RateButton" })
        {
            Assert.Equal(prompt == shown, Game.Obj(prompt).activeSelf);
        }
    }

    [Fact]
    public void TheUnlockAdRunsTheCooldownOutAndIsOffAfterTwo()
    {
        // The cooldown runs 600 s ahead, saved today so that the day check keeps it.
        Game.Load("Menu", ("timernumber", 1), ("QuestTimer", Game.Now + 600), ("Day", DateTime.Now.Day));
        Game.Run("wait 0.02");
        Assert.True(Game.Obj("QuestTimer").activeSelf);
        // Watching the ad logs its first count and, within 0.2 s, clears the cooldown and hides
        // its timer.
        Assert.Contains("Analytics.CustomEvent UnlockTimer numberUnlockTimer=1", Game.Run("click AdButton"));
        Game.Run("wait 0.2");
        Assert.Equal(0, PlayerPrefs.GetInt("QuestTimer"));
        Assert.Equal(0, PlayerPrefs.GetInt("Adwatched"));
        Assert.False(Game.Obj("QuestTimer").activeSelf);
        // With two ads already watched, the unlock button is off.
        Game.Load("Menu", ("timernumber", 1), ("QuestTimer", Game.Now + 600), ("Day", DateTime.Now.Day), ("ADWTCH", 2));
        Game.Run("wait 0.02");
        Assert.Contains("AdButton is not interactable", Game.Run("click AdButton"));
    }

    [Fact]
    public void TheDoubleCoinsAdStartsAFiveMinuteCountdown()
    {
        Game.Load("Menu");
        // Watching the ad turns double coins on and starts a countdown that reads 5m00s or 4m5x s.
        Game.Run("wait 0.02", "click DoubleButton");
        Assert.Equal(1, PlayerPrefs.GetInt("Double"));
        Assert.Matches("^(5m00|4m5[0-9])s$", Game.Get<Text>("DoubleText").text);
        Assert.True(Game.Obj("DoubleText").activeSelf);
        Assert.False(Game.Get<Button>("DoubleButton").interactable);
    }

    [Fact]
    public void WhenTheCountdownHasRunOutDoubleCoinsIsBackToTheAd()
    {
        // A countdown that ended a second ago turns double coins off. It resets the text to 5m00s
        // and makes the ad button clickable again.
        Game.Load("Menu", ("Double", 1), ("DoubleTimer", Game.Now - 1));
        Game.Run("wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("Double"));
        Assert.Equal("5m00s", Game.Get<Text>("DoubleText").text);
        Assert.False(Game.Obj("DoubleText").activeSelf);
        Assert.True(Game.Get<Button>("DoubleButton").interactable);
        Assert.True(Game.Obj("Halo2").activeSelf);
    }
}
