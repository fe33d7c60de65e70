/*
 * Drives the Menu scene to check the gacha, the purchase button, the dog and board pickers, random
 * mode, the swipe-moved camera and the leaderboard button. Coins, unlocks and picks are seeded
 * through Load's prefs, and results are read back from PlayerPrefs after clicks, taps and swipes.
 * UnityPurchasing.paysForTests is static, so the test that turns it on turns it off again in
 * finally, keeping other tests on the unpaid path.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu: J11 to J16, with the gacha's and the pickers' rules.</summary>
public class MenuTests
{
    [Fact]
    public void TheGachaTakes500CoinsUnlocksAPrizeAndRevealsItThenFailsUnder500()
    {
        Game.Load("Menu", ("Coins", 1000));
        Game.Run("wait 0.02");
        // With at least 500 coins the machine shows the (1, 0.5, 0.5) tint.
        Assert.Equal(new Color(1, 0.5f, 0.5f), Game.Get<Image>("GachaMachine").color);
        for (int draw = 0; draw < 2; draw++)
        {
            Game.Run("click GachaMachine");
            var gatcha = Game.Get<Gatcha>("GachaMachine");
            // Each draw unlocks a prize from 1 to 39 and stores the prize number under its own
            // unlock key.
            Assert.InRange(gatcha.number, 1, 39);
            Assert.Equal(gatcha.number, PlayerPrefs.GetInt("unlock" + gatcha.number));
            // Each draw costs 500, leaving 500 after the first draw and 0 after the second. The
            // camera also drops to y -10.
            Assert.Equal(500 - 500 * draw, PlayerPrefs.GetInt("Coins"));
            Assert.True(Game.Obj("NewText").activeSelf);
            Assert.True((bool)Game.Get<Animator>("GachaMachine").parameters["open"]);
            Assert.Equal(-10, Game.Obj("Camera").transform.position.y);
            Game.Run("wait 1");
            var gift = Game.Get<GiftMove>("Reward");
            Assert.True(Game.Obj("Reward").activeSelf);
            Assert.Equal(2, gift.number);
            // The reward shows gift number 2 and the list entry at index number - 1 for the drawn
            // prize.
            Assert.True(gift.listDogs[gatcha.number - 1].activeSelf);
            Game.Run("tap Reward");
            Assert.True((bool)gift.packanim.parameters["open"]);
            // The first tap opens the pack. After 10 s, a second tap and 1.1 s more close the
            // reward and its text.
            Game.Run("wait 10", "tap Reward", "wait 1.1");
            Assert.False(Game.Obj("Reward").activeSelf);
            Assert.False(Game.Obj("NewText").activeSelf);
        }
        Game.Run("click GachaMachine");
        // With 0 coins a third click only plays the fail sound once, and the prize count stays at
        // 2.
        Assert.Equal(1, Game.Get<AudioSource>("FailSound").plays);
        Assert.Equal(2, PlayerPrefs.GetInt("gachaprize"));
    }

    [Theory]
    [InlineData(1, 0, 0)]
    [InlineData(2, 0, 0.5f)]
    [InlineData(3, 0.5f, 0.5f)]
    public void AfterTheThirdPrizeBoardsComeHalfTheTime(int prizes, float chance, float chanceAfterNext)
    {
        // gachachance is 0 before three prizes and 0.5 from the third on. A draw adds one prize,
        // so starting from 2 prizes the chance becomes 0.5 right after the next draw.
        Game.Load("Menu", ("Coins", 500), ("gachaprize", prizes));
        Game.Run("wait 0.02");
        var gatcha = Game.Get<Gatcha>("GachaMachine");
        Assert.Equal(chance, gatcha.gachachance);
        Game.Run("click GachaMachine");
        Assert.Equal(chanceAfterNext, gatcha.gachachance);
    }

    [Fact]
    public void UnderFiveHundredCoinsThePurchaseButtonSlidesInAndOnlyAPaidPurchaseGrants()
    {
        // With timernumber 3 and no coins, a swipe slides the button 10 units left of where it was
        // parked, at full scale.
        Game.Load("Menu", ("timernumber", 3));
        var button = Game.Obj("PurchaseButton").transform;
        Game.Run("wait 0.1");
        float parked = button.position.x;
        Game.Run("swipe 100", "wait 1");
        Assert.Equal(parked - 10, button.position.x, 3);
        Assert.Equal(1, button.localScale.x);
        // An unpaid purchase prints "not paid" and grants nothing.
        Assert.Contains("Store: coins2500 not paid", Game.Run("click PurchaseButton", "wait 0.02"));
        Assert.Equal(0, Game.Score.coins);
        Assert.False(Game.Obj("Reward").activeSelf);
        UnityPurchasing.paysForTests = true;
        try
        {
            Game.Run("click PurchaseButton", "wait 0.02");
        }
        finally
        {
            // Reset in finally so that a failing click cannot leave every later purchase paid.
            UnityPurchasing.paysForTests = false;
        }
        Assert.Equal(2500, PlayerPrefs.GetInt("Coins"));
        // A paid purchase saves 2500 coins and shows the reward as gift number 4.
        Assert.Equal(4, Game.Get<GiftMove>("Reward").number);
        Assert.True(Game.Obj("Reward").activeSelf);
    }

    [Theory]
    [InlineData(2, 0)]
    [InlineData(3, 500)]
    public void ThePurchaseButtonStaysParkedBeforeTheThirdQuestOrFromFiveHundredCoins(int timernumber, int coins)
    {
        // The button stays parked with timernumber 2, and also with 500 coins, even after the same
        // swipe.
        Game.Load("Menu", ("timernumber", timernumber), ("Coins", coins));
        var button = Game.Obj("PurchaseButton").transform;
        Game.Run("wait 0.1");
        float parked = button.position.x;
        Game.Run("swipe 100", "wait 1");
        Assert.Equal(parked, button.position.x);
    }

    [Theory]
    [InlineData("DogButton", 0, "Dog", "dognumber", "Dog")]
    [InlineData("SkateButton", 500, "Skate", "skatenumber", "Board")]
    public void PickingAnUnlockedDogOrBoardSwapsTheShownOne(string button, int first, string prefab, string key, string holder)
    {
        // Dogs are numbered from 0 and boards from 500. The unlock pref for first + 5 holds its
        // own number, but the one for first + 6 holds 1. Its button stays locked, so an unlock
        // only counts when the stored value equals the number.
        Game.Load("Menu", ("unlock" + (first + 5), first + 5), ("unlock" + (first + 6), 1));
        Game.Run("wait 0.1");
        // The current pick, first, is shown non-interactable and tinted off white.
        Assert.False(Game.Get<Button>(button + first).interactable);
        Assert.NotEqual(Color.white, Game.Get<Image>(button + first).color);
        Assert.True(Game.Get<Button>(button + (first + 5)).interactable);
        Assert.False(Game.Get<Button>(button + (first + 6)).interactable);
        Game.Run("click " + button + (first + 5), "wait 0.04");
        Assert.Equal(first + 5, PlayerPrefs.GetInt(key));
        Assert.Null(Game.Obj(prefab + first + "(Clone)"));
        // Picking saves the number, destroys the old clone and parents the new one under the
        // holder. The two buttons then swap states.
        Assert.Same(Game.Obj(holder).transform, Game.Obj(prefab + (first + 5) + "(Clone)").transform.parent);
        Assert.False(Game.Get<Button>(button + (first + 5)).interactable);
        Assert.True(Game.Get<Button>(button + first).interactable);
    }

    [Fact]
    public void RandomModeCyclesUnlockedDogsAndBoardsInTheMenuAndTheLevelKeepsTheLastPick()
    {
        Game.Load("Menu", ("unlock7", 7), ("unlock507", 507));
        Game.Run("wait 0.02", "click DogButtonRandom", "click SkateButtonRandom");
        var dogs = new HashSet<int>();
        var skates = new HashSet<int>();
        for (int i = 0; i < 20; i++)
        {
            // Sampled every 1.4 s over 20 rounds, the random picks hit both the default 0 and the
            // unlocked 7, and never anything else.
            Game.Run("wait 1.4");
            dogs.Add(PlayerPrefs.GetInt("dograndom"));
            skates.Add(PlayerPrefs.GetInt("skaterandom"));
        }
        Assert.Equal(new HashSet<int> { 0, 7 }, dogs);
        Assert.Equal(new HashSet<int> { 0, 7 }, skates);
        // A dognumber or skatenumber of -1 makes the level use the random pick. The board index 7
        // becomes the prefab Skate507.
        Game.Load("Easy_level", ("dognumber", -1), ("dograndom", 7), ("skatenumber", -1), ("skaterandom", 7));
        Game.Run("wait 0.02");
        Assert.NotNull(Game.Obj("Dog7(Clone)"));
        Assert.NotNull(Game.Obj("Skate507(Clone)"));
    }

    [Fact]
    public void ASwipeMovesTheMenuOneScreenWithinItsBoundsButNotWhileAGiftShows()
    {
        Game.Load("Menu");
        var cam = Game.Obj("Camera").transform;
        // A swipe of 100 moves the camera one screen down to y -10. A second swipe does not pass
        // that bound.
        Game.Run("wait 0.02", "swipe 100", "swipe 100", "wait 0.5");
        Assert.Equal(-10, cam.position.y);
        Game.Run("swipe -100", "wait 0.5");
        Assert.Equal(0, cam.position.y);
        // A swipe of -100 at the top first carries the camera above 0, then it settles back at 0
        // within 0.7 s.
        Game.Run("swipe -100", "wait 0.2");
        Assert.True(cam.position.y > 0);
        Game.Run("wait 0.5");
        Assert.Equal(0, cam.position.y);
        // While a gift is showing, a swipe leaves the camera where it is.
        Game.Score.GetReward();
        Game.Run("wait 0.02", "swipe 100", "wait 0.5");
        Assert.Equal(0, cam.position.y);
    }

    [Fact]
    public void TheLeaderboardReportsTheSavedHighScore()
    {
        Game.Load("Menu", ("HighScore", 42));
        // The button authenticates the local user, reports the saved high score of 42 to
        // LEADERBOARD_ID and then opens the leaderboards.
        var output = Game.Run("wait 0.02", "click LeaderboardButton");
        Assert.Contains("Social: local user authenticated", output);
        Assert.Contains("Social.ReportScore 42 to LEADERBOARD_ID", output);
        Assert.Contains("Social leaderboards:", output);
        Assert.Equal(42, Social.boards["LEADERBOARD_ID"]);
    }
}
