/*
 * Builds the Menu and Easy_level scenes in code and registers them as SceneManager loaders, so
 * loading either name runs Build with a flag for the menu. Small helpers place objects relative to
 * a parent and add colliders, sound sources, blank sprites, labels and buttons, and Prefab pulls
 * an object out of the scene so it serves only as a template. Build makes what both scenes share,
 * namely the player with dog and board, controller, camera, swipe, the reward reveal, score and
 * ads. BuildMenu then adds the gacha and selection screens, or BuildLevel adds the floor spawner
 * and its pieces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes Menu and Easy_level, built in code as the scene files would hold them: every public
/// field that a script reads is wired, and blank sprites and silent clips stand in for art and
/// sound. Layers: 8 platforms, 9 floor, 10 player, 11 dog, 12 deadly obstacle, 13 board.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Masks are built as 1 &lt;&lt; layer: Platform and Floor together give 256 | 512 = 768,
    /// Deadly alone 4096.
    /// </summary>
    const int Platform = 8, Floor = 9, PlayerLayer = 10, DogLayer = 11, Deadly = 12, BoardLayer = 13;

    public static void Register()
    {
        // Each loader builds its scene from nothing; Engine.Load has already cleared the old
        // scene's objects before it calls the loader.
        SceneManager.loaders["Menu"] = () => Build(true);
        SceneManager.loaders["Easy_level"] = () => Build(false);
    }

    /// <summary>An object placed at x, y, z from its parent.</summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, int layer = 0, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { layer = layer, tag = tag };
        // The position is the parent's position plus the offset, and the parent is attached
        // afterwards: a dog at (0, 0.6) under a player at the origin ends up at (0, 0.6).
        g.transform.position = (parent == null ? new Vector3() : parent.position) + new Vector3(x, y, z);
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    static BoxCollider2D Box(GameObject g, float width, float height, float x, float y, bool trigger = false)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(x, y);
        box.isTrigger = trigger;
        return box;
    }

    static AudioSource Sound(string name, Transform parent) => Obj(name, parent).AddComponent<AudioSource>();

    static SpriteRenderer Sprite(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        var r = Obj(name, parent, x, y, 0, 0, "Untagged", active).AddComponent<SpriteRenderer>();
        r.sprite = new Sprite { name = name };
        return r;
    }

    static Text Label(string name, Transform parent, bool active = true) => Obj(name, parent, active: active).AddComponent<Text>();

    /// <summary>
    /// Each action given becomes a click listener in the order given; with none, a click does
    /// nothing. A button made with interactable false makes Host's click command print a refusal.
    /// </summary>
    static Button UiButton(string name, Transform parent, bool active = true, bool interactable = true, params Action[] onClick)
    {
        var g = Obj(name, parent, active: active);
        g.AddComponent<Image>();
        var b = g.AddComponent<Button>();
        b.interactable = interactable;
        foreach (var call in onClick)
        {
            b.onClick.AddListener(call);
        }
        return b;
    }

    static GameObject Prefab(string name, Action<GameObject> parts)
    {
        // Built with no parent, so it sits at the origin; Engine.Prefab then takes it and its
        // children out of the scene, so none of its scripts run until it is cloned.
        var g = Sprite(name, null).gameObject;
        g.AddComponent<Animator>();
        parts(g);
        return Engine.Prefab(g);
    }

    static void Build(bool menu)
    {
        var ui = Obj("UI");
        Sound("ButtonSound", ui.transform).gameObject.tag = "buttonsound";
        var eventSystem = Obj("EventSystem");
        var record = Obj("Recording");
        record.AddComponent<Recording>();
        var music = Sound("Music", null).gameObject;
        // The music object exists in both scenes, but it is active only in the menu.
        music.SetActive(menu);

        // The player skates on the floor, with the dog and the board riding on it.
        Box(Obj("Ground", null, 0, 0, 0, Floor), 29.9f, 1, 4.95f, -0.5f);
        // The Player tag is what Recording and Coin look up to find this object.
        var player = Obj("Player", null, 0, 0, 0, PlayerLayer, "Player");
        player.AddComponent<Rigidbody2D>().gravityScale = 4;
        Box(player, 1, 1, 0, 0.5f);
        // Dog and board ride as children of the player, and their colliders start disabled.
        var dog = Obj("Dog", player.transform, 0, 0.6f, 0, DogLayer, "DogSelected");
        dog.AddComponent<Rigidbody2D>().gravityScale = 4;
        Box(dog, 1, 0.8f, 0, 0.4f).enabled = false;
        var dogScript = dog.AddComponent<DogScript>();
        dogScript.player = player;
        var board = Obj("Board", player.transform, 0, 0, 0, BoardLayer, "SkateboardSelected");
        board.AddComponent<Rigidbody2D>().gravityScale = 4;
        Box(board, 1.2f, 0.2f, 0, 0.1f).enabled = false;
        var skateboard = board.AddComponent<Skateboard>();
        skateboard.player = player;
        // Index i of listDogs holds Dog i and of listSkate Skate 500 + i, the numbers the menu's
        // DogButton and SkateButton use.
        for (int i = 0; i < 40; i++)
        {
            dogScript.listDogs.Add(Prefab("Dog" + i, g => g.AddComponent<DogAnim>()));
            skateboard.listSkate.Add(Prefab("Skate" + (500 + i), g => g.AddComponent<SkateboardAnim>()));
        }

        var controller = player.AddComponent<Controller>();
        controller.record = record;
        controller.playerPos2 = Obj("PlayerPos2", player.transform, -0.4f).transform;
        controller.layerGround = 1 << Platform | 1 << Floor;
        controller.layerFloor = 1 << Floor;
        controller.kaktus = 1 << Deadly;
        controller.menu = menu;
        controller.speedtranslate = menu ? 0 : 7;
        controller.jumpForce = 700;
        controller.jumpForce2 = 700;
        controller.music = music;
        controller.skate = Sound("SkateSound", player.transform);
        controller.skate2 = Sound("SkateSound2", player.transform);
        controller.sounds = Sound("PlayerSounds", player.transform);
        controller.jumpsnd1 = new AudioClip { name = "jump1" };
        controller.jumpsnd2 = new AudioClip { name = "jump2" };
        controller.jumpsnd3 = new AudioClip { name = "jumpdown" };
        controller.deathsnd = new AudioClip { name = "death" };

        // The menu swipes between screens 10 units apart; in the level swipe stays off.
        var cam = Obj("Camera", menu ? null : player.transform, 0, menu ? 0 : 2, -10);
        var camera = cam.AddComponent<Camera>();
        var swipe = Obj("Swipe").AddComponent<SwipeScreen>();
        swipe.cam = cam;
        // Off in the level, so its Update never runs there.
        swipe.enabled = menu;

        // The prize reveal: the pack slides up to PackOpen, a tap opens it, a later tap sends it away.
        var reward = Obj("Reward", ui.transform, active: false);
        var gift = reward.AddComponent<GiftMove>();
        gift.enabled = false;
        gift.menu = menu;
        gift.swipy = swipe;
        gift.timeup = 2;
        // With Reward at the origin, PackStart lies at y -8, PackOpen at 0 and RewardStart at 0.5.
        gift.posi = Obj("PackStart", reward.transform, 0, -8).transform;
        gift.popo = Obj("PackOpen", reward.transform).transform;
        gift.rewardstart = Obj("RewardStart", reward.transform, 0, 0.5f).transform;
        gift.pack = Obj("Pack", reward.transform);
        gift.packanim = gift.pack.AddComponent<Animator>();
        gift.sprtrdr = Sprite("Prize", reward.transform);
        gift.reward = gift.sprtrdr.gameObject;
        gift.newtext = Obj("NewText", reward.transform, active: false);
        gift.Event = eventSystem;
        gift.ballsnd = Sound("BallSound", reward.transform);
        gift.opensnd = Sound("OpenSound", reward.transform);
        gift.ambientsnd = music.GetComponent<AudioSource>();
        for (int i = 0; i < 5; i++)
        {
            // Five gift variants under the pack and five reward variants under the prize, all
            // hidden.
            gift.listGifts.Add(Sprite("Gift" + i, gift.pack.transform, active: false).gameObject);
            gift.listRewards.Add(Sprite("Reward" + i, gift.reward.transform, active: false).gameObject);
        }
        // These run from 1 to 39, so listDogs index k holds RewardDog(k + 1) and listSkates index
        // k holds RewardSkate(501 + k).
        for (int i = 1; i < 40; i++)
        {
            gift.listDogs.Add(Sprite("RewardDog" + i, gift.reward.transform, active: false).gameObject);
            gift.listSkates.Add(Sprite("RewardSkate" + (500 + i), gift.reward.transform, active: false).gameObject);
        }

        // Coin and Purchaser find the Score component by this tag.
        var scoreObj = Obj("Score", ui.transform, tag: "Score");
        var score = scoreObj.AddComponent<Score>();

        // After a run the end screen shows the ad buttons; in the menu they sit on the main screen.
        var end = Obj("EndScreen", ui.transform, active: menu);
        controller.ads = end;
        var adsObj = Obj("Ads");
        var ads = adsObj.AddComponent<Ads>();
        ads.record = record;
        ads.score = scoreObj;
        ads.player = player;
        // AdButton starts active but not interactable, MoneyButton and RateButton start inactive;
        // each calls its matching Ads method.
        ads.AdButton = UiButton("AdButton", end.transform, true, false, ads.ShowRewardedAd);
        ads.MoneyButton = UiButton("MoneyButton", end.transform, false, true, ads.ShowRewardedAdMoney).gameObject;
        ads.GachaButton = Obj("GachaPrompt", end.transform, active: false);
        ads.RateButton = UiButton("RateButton", end.transform, false, true, ads.Rate).gameObject;

        score.reward = reward;
        score.record = record;
        score.Ads = adsObj;
        score.music = music;
        score.datetext = Label("DateText", ui.transform);
        score.highscoretext = Label("HighScore", ui.transform);
        score.scoretext = Label("ScoreText", ui.transform);
        score.cointext = Label("Coins", ui.transform);
        score.questtext = Label("QuestText", ui.transform);
        score.questtextobj = score.questtext.gameObject;
        var loading = Obj("Loading", ui.transform);
        // Disabled, so the spinner does not turn at start.
        loading.AddComponent<Loading>().enabled = false;
        score.loading = loading;
        score.progressbar = Obj("ProgressBar", ui.transform).AddComponent<Slider>();
        // QuestBar starts not interactable; once it is, a click runs GetReward and then GetTimer,
        // in that order.
        score.questbar = UiButton("QuestBar", ui.transform, true, false, score.GetReward, score.GetTimer);
        score.questbar.gameObject.AddComponent<Bar_Blink>().score = score;
        // QuestTimer starts inactive and has no listeners.
        score.questtimer = UiButton("QuestTimer", ui.transform, false);
        score.opentext = Obj("OpenText", ui.transform, active: false);
        score.fillup = Obj("Fillup", ui.transform, active: false);
        // The fill-up sound sits on Fillup itself, so it is inactive along with it.
        score.fillupsnd = score.fillup.AddComponent<AudioSource>();
        score.fillupreward = Sound("FillupReward", ui.transform);

        if (menu)
        {
            BuildMenu(ui.transform, cam, camera, swipe, gift, score);
        }
        else
        {
            BuildLevel(ui.transform, end, player, controller, score, record.GetComponent<Recording>(), cam, camera);
        }
    }

    static void BuildMenu(Transform ui, GameObject cam, Camera camera, SwipeScreen swipe, GiftMove gift, Score score)
    {
        // Screens from the top: main (camera y 0), gacha (-10), dogs (-20), boards (-30).
        var start = Obj("CamStart", null, 0, 0, -10).transform;
        // The gacha screen's camera point, one screen of 10 below the main one.
        var gachaView = Obj("GachaView", null, 0, -10, -10).transform;
        // Limit holds the camera between CamStart at y 0 and CamBottom at y -30, the top and
        // bottom screens.
        var limit = cam.AddComponent<Limit>();
        limit.top = start;
        limit.bottom = Obj("CamBottom", null, 0, -30, -10).transform;
        limit.swipescreen = swipe.gameObject;
        var disable = swipe.gameObject.AddComponent<DisableSwipe>();
        disable.swipescript = swipe;
        disable.giftscript = gift;

        // Purchaser is given the swipe so it can switch swiping off and on around a purchase.
        var purchaser = Obj("Purchaser", null, tag: "purchase").AddComponent<Purchaser>();
        purchaser.swipy = swipe;

        var machine = UiButton("GachaMachine", ui);
        var gatcha = machine.gameObject.AddComponent<Gatcha>();
        // A click on the machine runs Gatcha.SetUnlock.
        machine.onClick.AddListener(gatcha.SetUnlock);
        machine.gameObject.AddComponent<Gacha_Blink>().score = score;
        gatcha.purchaseScript = purchaser;
        gatcha.newtext = gift.newtext;
        gatcha.reward = gift.gameObject;
        gatcha.gachaanim = machine.gameObject.AddComponent<Animator>();
        gatcha.swipy = swipe;
        gatcha.cam = cam;
        gatcha.gachapos = gachaView;
        gatcha.Event = gift.Event;
        gatcha.timeup = 3;
        gatcha.btnfail = Sound("FailSound", ui);
        gatcha.gachasnd = Sound("GachaSound", ui);

        // The purchase button rests at the viewport point vect of the gacha view, parked 10 units
        // to its right until GachaButton slides it in.
        var vect = new Vector3(0.8f, 0.2f, 10);
        // ViewportToWorldPoint reads the camera's current position, so the camera is moved to the
        // gacha view just for the conversion and then put back at the start; swapping these steps
        // would place the button relative to the main screen.
        cam.transform.position = gachaView.position;
        var rest = camera.ViewportToWorldPoint(vect);
        cam.transform.position = start.position;
        // The purchase button has no UI parent and is placed in world space at the computed rest
        // point.
        var buy = UiButton("PurchaseButton", null);
        buy.transform.position = rest;
        var slide = buy.gameObject.AddComponent<GachaButton>();
        slide.vect = vect;
        slide.swipy = swipe;
        slide.cam = cam;
        slide.camy = camera;
        slide.campos = gachaView;
        slide.camstartpos = start;
        slide.scorescript = score;
        slide.button = buy;
        var scale = buy.gameObject.AddComponent<ButtonScale>();
        scale.pos = buy.transform;
        // The parked point lies 10 units to the right of rest, at z -20.
        scale.Vect = Obj("PurchaseParked", null, rest.x + 10, rest.y, -20).transform;
        var sign = UiButton("GachaSign", ui);
        var blink = sign.gameObject.AddComponent<Gacha_Blink02>();
        blink.score = score;
        blink.btn = buy.transform;

        var doubleButton = UiButton("DoubleButton", ui);
        var doubleCoins = doubleButton.gameObject.AddComponent<DoubleCoins>();
        doubleButton.onClick.AddListener(doubleCoins.ShowRewardedAd);
        doubleCoins.btn = doubleButton.GetComponent<Image>();
        doubleCoins.doubltbtn = doubleButton;
        doubleCoins.adicon = Sprite("AdIcon", doubleButton.transform);
        doubleCoins.Adicon = doubleCoins.adicon.gameObject;
        doubleCoins.bonicon = Sprite("BonusIcon", doubleButton.transform);
        doubleCoins.DoubleText = Label("DoubleText", doubleButton.transform, false);
        doubleCoins.text = doubleCoins.DoubleText.gameObject;
        doubleCoins.halo = Obj("Halo", doubleButton.transform);
        doubleCoins.halo2 = Obj("Halo2", doubleButton.transform);

        var leaderboard = UiButton("LeaderboardButton", ui);
        var gamecenter = leaderboard.gameObject.AddComponent<Gamecenter>();
        gamecenter.btnsnd = Sound("LeaderboardSound", ui);
        leaderboard.onClick.AddListener(gamecenter.ShowLeaderboard);

        // Locked buttons stay greyed and off until their unlock key is found; random is always on.
        for (int i = 0; i <= 40; i++)
        {
            // For i from 0 to 39 this makes DogButton i and SkateButton 500 + i, locked; for i =
            // 40 both numbers are -1, for the Random buttons, the only ones made interactable.
            int dog = i < 40 ? i : -1, skate = i < 40 ? 500 + i : -1;
            var dogButton = UiButton(i < 40 ? "DogButton" + dog : "DogButtonRandom", ui, true, i == 40);
            var selectDog = dogButton.gameObject.AddComponent<SelectDog>();
            selectDog.number = dog;
            selectDog.thisbutton = dogButton;
            selectDog.child = Sprite("Icon", dogButton.transform).gameObject;
            // dog and skate are declared inside the loop, so each listener keeps its own pass's
            // value: DogButton7 calls Selection(7).
            dogButton.onClick.AddListener(() => selectDog.Selection(dog));
            var skateButton = UiButton(i < 40 ? "SkateButton" + skate : "SkateButtonRandom", ui, true, i == 40);
            var selectSkate = skateButton.gameObject.AddComponent<SelectSkate>();
            selectSkate.number = skate;
            selectSkate.thisbutton = skateButton;
            selectSkate.child = Sprite("Icon", skateButton.transform).gameObject;
            skateButton.onClick.AddListener(() => selectSkate.Selection(skate));
        }
    }

    static void BuildLevel(Transform ui, GameObject end, GameObject player, Controller controller, Score score, Recording record, GameObject cam, Camera camera)
    {
        var banner = Sprite("Banner", end.transform).gameObject.AddComponent<BannerScript>();
        banner.sprt01 = new Sprite { name = "banner1" };
        banner.sprt02 = new Sprite { name = "banner2" };
        banner.sprt03 = new Sprite { name = "banner3" };
        banner.sprt04 = new Sprite { name = "banner4" };
        banner.sprt05 = new Sprite { name = "banner5" };
        banner.sprt06 = new Sprite { name = "banner6" };
        // The game-over sprite fades over a duration of 1.
        Sprite("GameOver", end.transform).gameObject.AddComponent<Fade>().duration = 1;
        Sprite("Title", ui).gameObject.AddComponent<ChangeLanguage>().frsprt = new Sprite { name = "title_fr" };
        Obj("CornerScore", ui).AddComponent<CornerScore>().cam = camera;
        // Host's show command prints the GUI labels for an object that has FPS.
        Obj("FPS", ui).AddComponent<FPS>();
        Sound("DotSound", ui).gameObject.tag = "dotsnd";

        // FloorSpawn counts down while this zone, 40 units ahead of the player, is above it.
        Box(Obj("SpawnZone", player.transform, 0, 0, 0, PlayerLayer), 42, 4, 19, 2.5f, true);
        var spawn = Obj("FloorSpawn", null, 20).AddComponent<FloorSpawn>();
        spawn.tuto = true;
        spawn.playerscript = controller;
        spawn.recordscript = record;
        spawn.scorescript = score;
        // ground is the player layer mask, 1024, which covers the SpawnZone trigger; floor is 512.
        spawn.ground = 1 << PlayerLayer;
        spawn.floor = 1 << Floor;
        // A distance of 10 matches the length of each piece.
        spawn.distance = 10;
        var dots = new List<GameObject>();
        // Tutorial: three pieces with dots, a cactus, a platform, a cactus, then bones.
        int[] tutorial = { 0, 0, 0, 1, 2, 1, 0 };
        for (int i = 0; i < tutorial.Length; i++)
        {
            // The tutorial pieces enter listSeasy in the order of the tutorial array.
            var piece = Piece("Tutorial" + i, tutorial[i]);
            spawn.listSeasy.Add(piece);
            // Pieces 0 to 2 get one dot each at x 2, piece 6 gets bones at x 2, 5 and 8, and the
            // rest get none, so dots holds Dot1, Dot2, Dot3, Bone1, Bone2, Bone3 in that order for
            // the indexes read below.
            for (int d = 0; d < 3 && (i < 3 ? d == 0 : i == 6); d++)
            {
                var dot = Obj(i < 3 ? "Dot" + (i + 1) : "Bone" + (d + 1), piece.transform, 2 + 3 * d, 0.5f, active: false);
                Box(dot, 0.5f, 0.5f, 0, 0, true);
                dot.AddComponent<GetDot>();
                dots.Add(dot);
            }
        }
        spawn.dot1 = dots[0];
        spawn.dot2 = dots[1];
        spawn.dot3 = dots[2];
        spawn.bone1 = dots[3];
        spawn.bone2 = dots[4];
        spawn.bone3 = dots[5];
        // Kinds: 0 plain, 1 cactus, 2 platform, 3 crate, 4 two cacti.
        Pool(spawn.listSeasy01, "Easy1-", 1, 2, 0, 1, 2, 0, 1);
        Pool(spawn.listSeasy02, "Easy2-", 0, 1, 0, 2, 0, 1, 0);
        Pool(spawn.list, "Medium", 1, 3, 2, 1, 3, 2, 1, 3, 2, 1, 0);
        Pool(spawn.listMedium, "Hard", 4, 3, 4, 2, 4, 3, 4, 2, 4, 3, 4);

        // A free cactus, taken out of the scene so it serves only as the template that SpwanKaktus
        // receives as enemy.
        var kaktus = Kaktus(null, 0);
        Engine.Prefab(kaktus);
        // The spawner rides 15 units ahead of the player.
        Obj("KaktusSpawner", player.transform, 15).AddComponent<SpwanKaktus>().enemy = kaktus.transform;
    }

    static void Pool(List<GameObject> list, string name, params int[] kinds)
    {
        for (int i = 0; i < kinds.Length; i++)
        {
            list.Add(Piece(name + i, kinds[i]));
        }
    }

    /// <summary>A floor piece 10 units long, off the track until FloorSpawn places it; its coin is
    /// on the ground near its start.</summary>
    static GameObject Piece(string name, int kind)
    {
        // Every piece is built at y -100, below the track.
        var piece = Obj(name, null, 0, -100);
        var coin = Obj("Coin", piece.transform, 1.5f, 0.5f);
        Box(coin, 0.6f, 0.6f, 0, 0, true);
        coin.AddComponent<Coin>();
        // DetroyObject receives the coin's transform.
        piece.AddComponent<DetroyObject>().coin = coin.transform;
        // The floor box spans x 0 to 9.8 from the piece's origin, with its top at y 0.
        Box(Obj("Floor", piece.transform, 0, 0, 0, Floor), 9.8f, 1, 4.9f, -0.5f);
        // Kind 1 gets one cactus at x 5; kind 4 gets two, at x 2 and at x 8 below.
        if (kind == 1 || kind == 4)
        {
            Kaktus(piece.transform, kind == 1 ? 5 : 2);
        }
        if (kind == 4)
        {
            Kaktus(piece.transform, 8);
        }
        if (kind == 2)
        {
            // The platform spans x 1 to 9, with its top at y 1.85 + 0.15 = 2.
            Box(Obj("Platform", piece.transform, 0, 0, 0, Platform), 8, 0.3f, 5, 1.85f);
        }
        if (kind == 3)
        {
            // The crate is on the Deadly layer, the same as a cactus.
            Box(Obj("Crate", piece.transform, 5, 0, 0, Deadly), 1, 1, 0, 0.5f);
        }
        return piece;
    }

    static GameObject Kaktus(Transform piece, float x)
    {
        var kaktus = Obj("Kaktus", piece, x, 0, 0, Deadly);
        // Kinematic, so physics does not move it.
        kaktus.AddComponent<Rigidbody2D>().isKinematic = true;
        kaktus.AddComponent<Animator>();
        kaktus.AddComponent<KaktusAnim>();
        // An offset of half the height sets the collider's bottom at the cactus's origin, on the
        // floor.
        Box(kaktus, 0.6f, 1.2f, 0, 0.6f);
        return kaktus;
    }
}
