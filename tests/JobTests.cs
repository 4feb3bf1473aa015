/*
 * Builds the menu and game scenes through Scene, drives them with the same text commands the start
 * reads, and checks which named objects are active, what PlayerPrefs holds and which lines reached
 * standard output. Each test seeds PlayerPrefs in Start before the Scene exists, so the values are
 * in place when the constructor's first frame runs Awake and Start. Do then feeds commands, and
 * On, Off, Count and Left read the result. A second Start in one test builds a new scene over the
 * same PlayerPrefs, which is how lasting progress is checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in, PlayerPrefs and the scripts' singletons are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/jobs.md, through the scenes that the start builds and its commands, then
// the rules the jobs rest on. Each starts from wiped PlayerPrefs.
public class JobTests
{
    readonly StringWriter output = new StringWriter();
    Scene scene;

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own writer and emptied
    /// prefs.
    /// </summary>
    public JobTests()
    {
        Console.SetOut(output);
        // Debug.Log writes to Console.Error, so discarding it keeps log text out of the checks.
        Console.SetError(TextWriter.Null);
        // Going through Prefs loads playerprefs.txt on first use and then clears it, so no values
        // from that file reach a test.
        PlayerPrefs.DeleteAll();
    }

    void Start(string name, params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        // The constructor runs one 0.1 s frame, so Awake and Start have run and the first Update
        // is done when it returns.
        scene = new Scene(name);
    }

    void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            // The returned description is dropped and Do answers a bad command with text rather
            // than an exception, so a mistyped command shows up only through the asserts.
            scene.Do(command);
        }
    }

    /// <summary>
    /// Find gives null for an unknown name, so a misspelt name throws a NullReferenceException
    /// here. On needs all names active; Off needs none active.
    /// </summary>
    bool On(params string[] names) => names.All(n => scene.Find(n).activeSelf);

    bool Off(params string[] names) => !names.Any(n => scene.Find(n).activeSelf);

    /// <summary>
    /// Splitting on the line plus "\n" gives n + 1 pieces for n occurrences. For example, two
    /// "sound clip" lines give three pieces and a count of 2.
    /// </summary>
    int Count(string line) => output.ToString().Split(line + "\n").Length - 1;

    float Left => LevelManager.Instance.Remainingtime;

    [Fact]
    public void M1_PurchasesLastToTheNextStart()
    {
        // The second Start sets no prefs, so the equip and lock states it checks come only from
        // what the first scene left in PlayerPrefs.
        Start("menu", ("GunUnlock2", 1), ("GunUnlock3", 1), ("land", 1), ("Mountain", 1), ("Coins", 1000));
        Do("click UnlocKm4c");
        Start("menu");
        Assert.True(On("M4cEqui", "ds1Equi", "mw3Equi", "landequi", "mounequi"));
        Assert.True(Off("M4clock", "dsr1lock", "MW3lock", "landlock", "landmountain", "M4cbuy", "ds1buy", "mw3buy", "landbuy", "moubuy"));
    }

    [Fact]
    public void M2_EscapeLeavesEachPanel()
    {
        Start("menu");
        Do("key Escape");
        // Together with the last check, this shows that only the first Escape asked for an ad.
        Assert.True(On("quitpl") && Off("Mainmnu") && Count("ad asked for") == 1);
        Do("hide quitpl", "show levelpnel", "key Escape");
        Assert.True(On("Mainmnu") && Off("levelpnel"));
        Do("hide Mainmnu", "show OPtpl", "key Escape");
        Assert.True(On("Mainmnu") && Off("OPtpl") && Count("ad asked for") == 1);
    }

    void Slide(string method, string animation, string field, int value)
    {
        Start("menu");
        // Setting -1 first means the asserted value can come only from the click. EndsWith pins
        // the click's last two output lines and their order.
        Do("set GameManager." + field + " -1", "click " + method);
        Assert.EndsWith("sound slidclip\nanimation " + animation + "\n", output.ToString());
        Assert.Equal("GameManager." + field + " " + value, scene.Do("get GameManager." + field));
    }

    [Theory]
    [InlineData("AOR1", "ar2", 1)]
    [InlineData("AOR2", "wb1", 0)]
    [InlineData("AOR3", "Ar3", 2)]
    [InlineData("AOR4", "wb2", 1)]
    [InlineData("AOR5", "Ar4", 3)]
    [InlineData("AOR6", "wb3", 2)]
    public void M3_GunSlider(string method, string animation, int gun) => Slide(method, animation, "GunNumber", gun);

    [Theory]
    [InlineData("er1", "e1", 1)]
    [InlineData("er2", "e2", 2)]
    [InlineData("er3", "u2", 1)]
    [InlineData("er4", "u1", 0)]
    public void M4_LandSlider(string method, string animation, int land) => Slide(method, animation, "landNum", land);

    [Fact]
    public void M5_SoundOffAndOn()
    {
        Start("menu");
        Do("click SoundOFFON");
        Assert.True(AudioListener.pause && On("OFFc", "ON") && Off("ONc", "OFF"));
        Do("click SoundON");
        Assert.True(!AudioListener.pause && On("ONc", "OFF") && Off("OFFc", "ON"));
        Do("click SoundONcON", "click SoundOFFcON");
        Assert.Equal(4, Count("sound clip"));
    }

    [Fact]
    public void M6_QualityMarksOneOption()
    {
        Start("menu");
        // The button text is the method prefix, so ("LOW", "lOW", 0) clicks lOWON and then lOWcON,
        // and 0 is the quality index expected on output.
        foreach (var (option, button, level) in new[] { ("LOW", "lOW", 0), ("MEDIUM", "MEDIUM", 3), ("HIGH", "HIGH", 5) })
        {
            Do("click " + button + "ON");
            foreach (var other in new[] { "LOW", "MEDIUM", "HIGH" })
            {
                Assert.True(On(other + "c") == (other == option) && On(other) == (other != option));
            }
            Do("click " + button + "cON");
            Assert.EndsWith("sound clip\nquality " + level + "\nsound clip\n", output.ToString());
        }
    }

    [Fact]
    public void M7_BuyALand()
    {
        Start("menu", ("Apples", 250));
        Do("click Ulockland", "click Ulockmountain");
        Assert.True(PlayerPrefs.GetInt("Apples", -1) == 0 && PlayerPrefs.GetInt("land") == 1 && PlayerPrefs.GetInt("Mountain") == 1);
        Assert.True(On("landequi", "mounequi") && Off("landlock", "landmountain", "landbuy", "moubuy"));
    }

    [Fact]
    public void M8_BuyAGunAndThePopupsHideAfterOneAndAHalfSeconds()
    {
        Start("menu", ("Coins", 3500), ("Apples", 50));
        foreach (var (method, flag, equip) in new[] { ("UnlocKm4c", "GunUnlock1", "M4cEqui"), ("Unlockdsr1", "GunUnlock2", "ds1Equi"), ("Unlockmw3", "GunUnlock3", "mw3Equi") })
        {
            // "wait 1.4" runs 14 frames. The popup must still be up at 1.4 s and gone one frame
            // later, at 1.5 s.
            Do("click " + method, "wait 1.4");
            Assert.True(PlayerPrefs.GetInt(flag) == 1 && On(equip, "Purchased"), method);
            Do("wait 0.1");
            Assert.True(Off("Purchased"));
        }
        // The three guns cost 1000 + 2500 coins and 50 apples (see the table below), which is
        // exactly the seeded balance.
        Assert.Equal(0, PlayerPrefs.GetInt("Coins") + PlayerPrefs.GetInt("Apples"));
        Do("click UnlocKm4c", "wait 1.4");
        Assert.True(On("Nocoin"));
        Do("wait 0.1");
        Assert.True(Off("Nocoin"));
    }

    [Fact]
    public void PriceOneShortOfEnoughBuysNothing()
    {
        // Each row gives the method, the balance key, the price, the unlock key and the buy object
        // that must stay shown.
        foreach (var (method, balance, price, flag, buy) in new[] { ("UnlocKm4c", "Coins", 1000, "GunUnlock1", "M4cbuy"),
            ("Unlockdsr1", "Coins", 2500, "GunUnlock2", "ds1buy"), ("Unlockmw3", "Apples", 50, "GunUnlock3", "mw3buy"),
            ("Ulockland", "Apples", 100, "land", "landbuy"), ("Ulockmountain", "Apples", 150, "Mountain", "moubuy") })
        {
            // Rows share Coins or Apples, and SetInt overwrites the balance the previous row left.
            Start("menu", (balance, price - 1));
            Do("click " + method);
            Assert.True(PlayerPrefs.GetInt(balance) == price - 1 && PlayerPrefs.GetInt(flag) == 0 && On(buy), method);
        }
    }

    [Fact]
    public void L1_BalanceAndLevels()
    {
        Start("menu", ("Coins", 42), ("UnlockedLevels", 3));
        Assert.Equal(": 42", scene.Find("Playercoins").GetComponent<Text>().text);
        Assert.Equal(":42", scene.Find("MenuCoins").GetComponent<Text>().text);
        Assert.True(Off("LockedIMages0", "LockedIMages1", "LockedIMages2", "PointerImages0", "PointerImages1", "PointerImages3", "lvl1"));
        Assert.True(On("LockedIMages3", "PointerImages2"));
        Do("wait 0.2");
        Assert.Equal("GameManager.CurrExp 3", scene.Do("get GameManager.CurrExp"));
        // Prefs are emptied while the scene runs, so the next frame alone must swap LockedIMages0
        // for lvl1.
        PlayerPrefs.DeleteAll();
        Do("show LockedIMages0", "wait 0.1");
        Assert.True(On("lvl1") && Off("LockedIMages0"));
    }

    [Fact]
    public void L2_DeleteWipesProgress()
    {
        Start("menu", ("Coins", 42), ("UnlockedLevels", 3));
        Do("key Delete");
        Assert.Equal(0, PlayerPrefs.GetInt("Coins") + PlayerPrefs.GetInt("UnlockedLevels"));
    }

    [Fact]
    public void G1_LevelStart()
    {
        Start("game", ("Coins", 7));
        // The game scene sets levelNum to 0 and levelTime to 60, so levels0 is shown and the full
        // 60 s remain.
        Assert.True(Off("Loading", "levels1") && On("levels0") && Left == 60);
        Assert.Equal(": 7", scene.Find("Playercoins").GetComponent<Text>().text);
        // Scene gives the Player's AudioSource a volume of 0.5, so reading 1 shows that the first
        // frame set it.
        Assert.Equal(1, scene.Find("Player").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void G2_SceneryFollowsTheLand()
    {
        Start("game");
        Assert.True(On("scene1", "backmusic1") && Off("scene2", "backmusic2"));
        Do("set GameManager.landNum 1", "wait 0.1");
        Assert.True(Off("scene1", "backmusic1") && On("scene2", "backmusic2"));
    }

    [Fact]
    public void G3_CountdownAfterTheTutorial()
    {
        Start("game", ("Tutorial", 1));
        // 149 frames plus the constructor's one make 15 s, so 60 − 15 = 45 s are left and the fill
        // is 45 / 60 = 0.75. The precision allows for float drift.
        Do("wait 14.9");
        Assert.Equal(45, Left, 2);
        Assert.Equal(":" + Left, scene.Find("countdowntext").GetComponent<Text>().text);
        Assert.Equal(0.75, scene.Find("fillimage").GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void G4_TimeOutEndsTheRoundOnce()
    {
        Start("game", ("Tutorial", 1));
        // 598 frames plus the first one make 59.9 s, which leaves 0.1 s. The next 0.3 s passes the
        // limit.
        Do("wait 59.8");
        Assert.True(Off("FailedPanel"));
        Do("wait 0.3");
        Assert.True(On("text2time", "FailedPanel") && Off("GamePanel", "backsound"));
        // With the panels put back, a further second shows the failure does not fire again.
        Do("show GamePanel", "hide FailedPanel", "wait 1");
        Assert.True(On("GamePanel") && Off("FailedPanel"));
    }

    [Fact]
    public void G5_OutOfBullets()
    {
        Start("game", ("Tutorial", 1));
        Do("set GameManager.BulletNum 0", "wait 0.1");
        Assert.True(On("text1Bull", "FailedPanel") && Off("GamePanel", "text2time"));
    }

    [Fact]
    public void TimeOutWinsOverBulletsInTheSameFrame()
    {
        Start("game", ("Tutorial", 1));
        // The 0.05 s left runs out in the same 0.1 s frame in which the bullets are gone.
        Do("set LevelManager.Remainingtime 0.05", "set GameManager.BulletNum 0", "wait 0.1");
        Assert.True(On("text2time", "FailedPanel") && Off("text1Bull"));
    }

    [Fact]
    public void G6_AllBottlesDownStopsTime()
    {
        Start("game", ("Tutorial", 1));
        Do("set GameManager.bottlesNum 0", "wait 0.1");
        float left = Left;
        Do("wait 1");
        // Engine.Frame multiplies by timeScale, so at 0 both deltaTime and Engine.time stop and
        // Left cannot change.
        Assert.True(Time.timeScale == 0 && Off("scope", "Crosshair") && On("GamePanel") && Left == left);
    }

    [Fact]
    public void T1_Tutorial()
    {
        Start("game");
        Do("wait 1");
        Assert.True(On("t1") && Left == 60);
        Do("click T1", "wait 2.9");
        Assert.True(Off("t1", "t3") && On("t2"));
        Do("wait 0.1");
        Assert.True(Off("t2") && On("t3"));
        Do("click T3", "wait 1.9");
        Assert.True(Off("t3") && On("t4", "tutorial"));
        Do("wait 0.1");
        // The AudioListener.pause setter prints this line and Engine.Reset sets the field without
        // printing, so the count covers only the setter.
        Assert.True(Off("t4", "tutorial") && PlayerPrefs.GetInt("Tutorial") == 1 && Count("audio paused: False") == 1);
        Do("wait 1");
        Assert.True(Left < 60);
        // This Start sets no prefs, so it reads the Tutorial value the first scene stored.
        Start("game");
        Assert.True(Off("t1"));
    }

    [Fact]
    public void O1_MovingTargetWalksItsWaypoints()
    {
        Start("game");
        var target = scene.Find("MoveObject").transform;
        // With the first frame this makes 1 s. From the origin at 1 unit a second, the target is
        // halfway to (2, 0, 0).
        Do("wait 0.9");
        Assert.True(Math.Abs(target.position.x - 1) < 1e-3 && target.position.z == 0);
        // At 3 s the target reached (2, 0, 0) at 2 s and has gone about 1 unit toward (2, 0, 2).
        Do("wait 2.1");
        Assert.True(target.position.x == 2 && target.position.z > 0.5f && target.position.z < 1.5f);
        // From the last waypoint it walks the diagonal back to the first.
        Do("wait 4");
        // At 7 s it reached (2, 0, 2) at 4 s and (0, 0, 2) at 6 s. It has then moved 1 unit toward
        // (2, 0, 0), where every point has x + z = 2.
        Assert.True(Math.Abs(target.position.x + target.position.z - 2) < 1e-3 && target.position.x > 0.2f && target.position.x < 1.8f);
    }

    [Fact]
    public void O1_RandomTargetStaysAmongItsWaypoints()
    {
        Start("game");
        // Convert.ChangeType turns "True" into the bool field. The wait runs 300 frames.
        Do("set MoveObject.rand True", "wait 30");
        var position = scene.Find("MoveObject").transform.position;
        Assert.True(position.x >= 0 && position.x <= 2 && position.z >= 0 && position.z <= 2);
    }

    [Fact]
    public void O2_PlayerSpawnsAtTheSpawnPoint()
    {
        Start("game");
        // The origin-free spawn point prints as whole numbers through Vector3.ToString.
        Assert.Equal("(5, 0, 2)", scene.Find("Player").transform.position.ToString());
    }
}
