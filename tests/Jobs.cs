// One test a job of shared/JOBS.md, through the levels as the start builds them, then the branches they rest on.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Jobs : IDisposable
{
    /// <summary>
    /// Debug.Log writes to Console.Out, so the ad, store, dialog and URL lines the plugins log are
    /// captured here for the tests to count.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Console is process-wide and xUnit builds a new Jobs for each test, so the original writers
    /// are kept here and put back in Dispose.
    /// </summary>
    readonly TextWriter console = Console.Out, errors = Console.Error;
    readonly int memory = SystemInfo.systemMemorySize;

    public Jobs()
    {
        Console.SetOut(log);
        // Score and PlayerPrefs are static and outlive each test, so every test starts from a 3000
        // round and a best score of 0. A test that needs a shorter round sets it itself.
        Score.timeRaund = 3000;
        PlayerPrefs.SetInt("bestScore", 0);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Console.SetError(errors);
        SystemInfo.systemMemorySize = memory;
        // This undoes ElementsFitTheScreen, which shrinks the static screen size.
        Screen.width = 1280;
        Screen.height = 720;
    }

    static void Frames(int count)
    {
        for (; count > 0; count--) Engine.Frame();
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// This counts whole log lines equal to the text once line ends are trimmed, so a line that
    /// only contains the text is not counted.
    /// </summary>
    int Lines(string text) => log.ToString().Split('\n').Count(line => line.TrimEnd() == text);

    /// <summary>Level 1 with a settings page of these fields, run until Parser has read it and its image.</summary>
    static Parser Settings(string link, int cycle, int interstitial, int banner)
    {
        // The image is a file URL to blank.png beside the test binaries; WWW reads file URLs from
        // disk instead of over HTTP.
        string page = Path.GetTempFileName(), image = new Uri(Path.Combine(AppContext.BaseDirectory, "blank.png")).AbsoluteUri;
        // The fields are joined by "||" in this order: link, image, cycle, interstitial, banner.
        // SettingsAreStored expects five of them, with field 0 as the link and field 2 as the
        // cycle.
        File.WriteAllText(page, $"<p>params = {link}||{image}||{cycle}||{interstitial}||{banner}&amp;&amp;</p>");
        Levels.Start(1, new Uri(page).AbsoluteUri, "params");
        Parser parser = Find<Parser>("Player");
        // WWW fetches on a background task, so this waits up to 500 frames with 5 ms sleeps. The
        // image is 120 wide only once loaded, replacing the 64-wide placeholder.
        for (int i = 0; i < 500 && parser.image.width != 120; i++)
        {
            Engine.Frame();
            Thread.Sleep(5);
        }
        Assert.Equal(120, parser.image.width);
        return parser;
    }

    [Fact]
    public void SplashFadesInThenLoadsTheGame()
    {
        Levels.Start(0);
        Frames(75);
        Assert.Equal(0.5f, Find<SpriteRenderer>("logo").color.a, 3);
        // After 149 frames, game time is 2.98 s and the level is still the splash. The next two
        // frames cover crossing 3 s and the load that Application.LoadLevel defers to the end of a
        // frame.
        Frames(74);
        Assert.Equal(0, Application.loadedLevel);
        Frames(2);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Theory, InlineData(800, 0), InlineData(799, 1)]
    public void SplashNeverLeavesOnLowMemory(int megabytes, int pictures)
    {
        // 800 megabytes equals minRam and moves on without drawing the picture; 799 stays and
        // draws one texture.
        SystemInfo.systemMemorySize = megabytes;
        Levels.Start(0);
        Frames(200);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(pictures, Engine.screen.Count(item => item.StartsWith("Texture")));
    }

    [Fact]
    public void RoundCountsDownAndKeepsOnlyABetterScore()
    {
        Score.timeRaund = 100;
        PlayerPrefs.SetInt("bestScore", 5);
        Levels.Start(1);
        Frames(1);
        // The best score of 5 is shown from the first frame, before any points are added.
        Assert.Contains(Engine.screen, item => item.EndsWith("\"Best Score: 5\\nScore: 0\\nTimer: 1\""));
        Score.Add(7);
        Frames(100);
        Assert.True(Score.isEnd);
        Assert.Equal(7, PlayerPrefs.GetInt("bestScore"));

        Application.LoadLevel(1);
        // In the first frame the load is applied at its end; in the second, Start reaches the new
        // level's scripts before points are added.
        Frames(2);
        Score.Add(3);
        Frames(100);
        Assert.True(Score.isEnd);
        // The second round scores only 3, so the stored best stays 7.
        Assert.Equal(7, PlayerPrefs.GetInt("bestScore"));
        Assert.Contains(Engine.screen, item => item.EndsWith("\"Best Score: 7\\nScore: 3\\nTimer: 0\""));
    }

    [Fact]
    public void WavesSpawnOnTheCircleEachSoonerAndEndWithTheSpawner()
    {
        Levels.Start(1);
        // Where runs its lambda, and with it one frame, once per step in order, because ToArray
        // enumerates the range a single time.
        int[] spawns = Enumerable.Range(1, 300).Where(step =>
        {
            int before = Engine.scene.Count(OnCircle);
            Frames(1);
            return Engine.scene.Count(OnCircle) > before;
        }).ToArray();
        // The gaps between spawns are 98 and then 95 frames, each one shorter than the last.
        Assert.Equal(new[] { 101, 199, 294 }, spawns);
        UnityEngine.Object.Destroy(GameObject.Find("GenerationEnemy"));
        Frames(1);
        Assert.True(Score.isEnd);
    }

    static bool OnCircle(GameObject go)
    {
        Vector3 at = go.transform.position;
        // An enemy clone counts as on the circle if it is at height 1 and 45 units from the origin
        // in the x-z plane, within 0.01.
        return go.name == "enemy(Clone)" && at.y == 1 && Math.Abs(Math.Sqrt(at.x * at.x + at.z * at.z) - 45) < 0.01;
    }

    [Fact]
    public void RespawnPointKeepsOneEnemy()
    {
        Levels.Start(1);
        generateStopEnemy point = Find<generateStopEnemy>("generateStopEnemy");
        Frames(99);
        // This uses the stub's == operator, so a missing or destroyed enemy compares equal to
        // null.
        Assert.True(point.enemy == null);
        Frames(1);
        GameObject first = point.enemy;
        Assert.Equal(20, first.transform.position.z);
        Frames(150);
        // While the first enemy lives, no second one replaces it.
        Assert.Same(first, point.enemy);
        UnityEngine.Object.Destroy(first);
        // After the kill, the test expects the wait of 100 frames to start again before the point
        // refills.
        Frames(100);
        Assert.True(point.enemy == null);
        Frames(1);
        Assert.True(point.enemy != null);
    }

    [Fact]
    public void KillScoresTheDistanceWithAPopupThatFades()
    {
        Levels.Start(1);
        Frames(100);
        int before = Score.getScore();
        UnityEngine.Object.Destroy(Find<generateStopEnemy>("generateStopEnemy").enemy);
        Frames(1);
        // The player stands at (0, 1, 0) and the enemy at z 20, so the kill adds 20 points and a
        // popup reading 20.
        Assert.Equal(before + 20, Score.getScore());
        GameObject popup = GameObject.Find("counter(Clone)");
        TextMesh text = popup.GetComponent<TextMesh>();
        Assert.Equal(("20", 20), (text.text, text.fontSize));
        Frames(1);
        Assert.Equal(1, popup.rigidbody.velocity.y);
        // A quaternion y above 0.99 means the popup is turned almost 180 degrees about the
        // vertical axis.
        Assert.True(popup.transform.rotation.y > 0.99f);
        Frames(90);
        Assert.True(popup != null);
        Frames(15);
        // The popup survives 92 frames after it appears but is gone 15 frames later.
        Assert.True(popup == null);
    }

    [Fact]
    public void KillsInTheFirstSecondOrWithoutPlayer()
    {
        Levels.Start(1);
        GameObject prefab = Find<GenerationEnemy>("GenerationEnemy").enemys[0];
        Frames(10);
        // An enemy killed at z 10 within the first ten frames still scores 10, but the test
        // expects no popup a frame later.
        UnityEngine.Object.Destroy(UnityEngine.Object.Instantiate(prefab, new Vector3(0, 1, 10), new Quaternion()));
        Frames(1);
        Assert.Equal(10, Score.getScore());
        Frames(1);
        Assert.True(GameObject.Find("counter(Clone)") == null);

        GameObject enemy = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0, 1, 10), new Quaternion());
        // OnDead sent directly adds 1 point at once, with no frame run.
        enemy.SendMessage("OnDead", null);
        Assert.Equal(11, Score.getScore());
        UnityEngine.Object.Destroy(GameObject.Find("Player"));
        Frames(1);
        UnityEngine.Object.Destroy(enemy);
        Frames(1);
        // With the Player destroyed first, killing the enemy adds nothing and leaves no popup.
        Assert.Equal(11, Score.getScore());
        Assert.True(GameObject.Find("counter(Clone)") == null);
    }

    [Theory, InlineData(1, 1), InlineData(0, 0)]
    public void DamageFlashesAndDeathLeavesARagdoll(int interstitial, int ads)
    {
        Settings("https://example.com/", 600, interstitial, 1);
        GameObject player = GameObject.Find("Player");
        GUITexture flash = Find<GUITexture>("damage");
        player.SendMessage("Damage", 4f);
        Frames(1);
        // A hit of 4 leaves health at 6 and sets the flash alpha to 0.39 after one frame; it fades
        // below 0.01 within 40 more frames.
        Assert.Equal(0.39f, flash.color.a, 3);
        Frames(40);
        Assert.True(flash.color.a < 0.01f);
        Assert.Equal(6, player.GetComponent<vp_FPSPlayer>().m_Health);

        player.SendMessage("Damage", 6f);
        Frames(1);
        Assert.True(Find<GUIText>("death text").enabled);
        Assert.True(GameObject.Find("Player") == null);
        Assert.Equal(1, GameObject.Find("ragdoll(Clone)").transform.position.y);
        // The death interstitial is logged only when the settings' interstitial field is 1.
        Assert.Equal(ads, Lines("ad interstitial YOUR_ADMOB_INTERSTITIAL_ID"));
    }

    [Theory, InlineData(1, 3), InlineData(0, 1)]
    public void BannerReturnsEachCycleAfter1000Steps(int again, int banners)
    {
        Settings("https://example.com/", 600, 1, again);
        while (Score.timer > 1700) Engine.Frame();
        // With the banner field at 1 the banner is logged three times before the timer falls to
        // 1700; with 0 it is logged only once.
        Assert.Equal(banners, Lines("ad banner SMART_BANNER at middle,bottom"));
    }

    [Theory, InlineData("https://example.com/", 1), InlineData("market://details", 0)]
    public void SettingsAreStoredAndThePromoOpensOnlyAWebLink(string link, int opened)
    {
        Settings(link, 600, 1, 1);
        Assert.Equal((5, link, "600"), (PlayerPrefs.GetInt("InetParamsCount"), PlayerPrefs.GetString("InetParams0"), PlayerPrefs.GetString("InetParams2")));
        // The promo button is drawn with the 120x60 downloaded image and empty text.
        Assert.Contains(Engine.screen, item => item.EndsWith("\"\" image 120x60"));
        // The tap is at pixel (100, 600) from the top-left. Only the web link is opened; the
        // market link is not.
        Input.Tap(100, 600);
        Frames(1);
        Assert.Equal(opened, Lines("open URL " + link));
    }

    [Fact]
    public void AMissingSettingsPageIsLeftUnreadWithoutErrors()
    {
        // Errors go to the same log, so a log holding only the banner line shows that nothing was
        // reported for the missing page.
        Console.SetError(log);
        Levels.Start(1, new Uri(Path.Combine(Path.GetTempPath(), "no-settings.html")).AbsoluteUri, "params");
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame();
            Thread.Sleep(5);
        }
        Assert.Equal("ad banner SMART_BANNER at middle,bottom", log.ToString().Trim());
    }

    [Fact]
    public void MenuPausesAndResumes()
    {
        Levels.Start(1);
        Frames(1);
        // The first frame stores level 1 as the current level and sets the camera's far plane to
        // 60.
        Assert.Equal((1, 60f), (PlayerPrefs.GetInt("level"), Find<Camera>("Main Camera").farClipPlane));
        GameObject menus = Find<menu_lvl>("menu").menus;
        Input.Tap(1100, 50);
        Frames(1);
        int timer = Score.timer;
        Frames(10);
        // While paused, timeScale is 0 and the round timer stays frozen.
        Assert.Equal((true, 0f, timer), (menus.activeSelf, Time.timeScale, Score.timer));
        Input.Tap(1100, 50);
        Frames(2);
        // Tapping the same point resumes the game, and the timer counts down again.
        Assert.Equal((false, 1f, timer - 1), (menus.activeSelf, Time.timeScale, Score.timer));
    }

    [Fact]
    public void EscapeOnlyOpensTheMenuAndAFinishedRoundLocksIt()
    {
        Levels.Start(1);
        GameObject menus = Find<menu_lvl>("menu").menus;
        Input.Hold("escape");
        Frames(1);
        Input.Hold("escape");
        Frames(1);
        // Escape held on two frames leaves the menu open, since escape only opens it.
        Assert.Equal((true, 0f), (menus.activeSelf, Time.timeScale));
        Input.Tap(1100, 50);
        Frames(1);
        UnityEngine.Object.Destroy(GameObject.Find("GenerationEnemy"));
        Frames(2);
        Input.Tap(1100, 50);
        Frames(1);
        // Once the spawner's removal has ended the round, the menu ends up open and paused even
        // after another tap.
        Assert.Equal((true, 0f), (menus.activeSelf, Time.timeScale));
    }

    [Fact]
    public void ShopAsksTheStoreWhenReadyAndGoesBack()
    {
        Levels.Start(2);
        Input.Tap(600, 350);
        Frames(1);
        Assert.Equal(1, Lines("dialog Error: PaymnetManagerExample not yet inited"));
        Input.Tap(600, 350);
        Frames(1);
        Assert.Equal(1, Lines("store purchase admob: unpaid"));
        Input.Tap(600, 520);
        Frames(1);
        // A tap lower down returns to level 0.
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void CornerPromoPulsesAndOpensTheStoreOnlyOnATouchOnIt()
    {
        Levels.Start(1);
        GUITexture promo = Find<GUITexture>("promo");
        Frames(1);
        Assert.Equal(0.89f, promo.color.a, 3);
        Frames(100);
        // The tests expect alpha 0.89 after one frame, -0.11 after 101 frames and 0.2 after 131.
        Assert.Equal(-0.11f, promo.color.a, 3);
        Frames(30);
        Assert.Equal(0.2f, promo.color.a, 3);
        Input.Tap(600, 300);
        Frames(1);
        Assert.DoesNotContain("open URL", log.ToString());
        // On the 1280x720 screen, y 715 from the top is 5 from the bottom, inside the 200x100
        // inset at the corner; the earlier tap at (600, 300) misses it.
        Input.Tap(10, 715);
        Frames(1);
        Assert.Contains("open URL https://play.google.com/store/apps/", log.ToString());
    }

    [Fact]
    public void ElementsFitTheScreen()
    {
        Screen.width = 1000;
        Screen.height = 500;
        Levels.Start(1);
        Frames(1);
        Assert.Equal(10, Find<GUIText>("label").fontSize);
        Assert.Equal("(0, 0, 100, 50)", Find<GUITexture>("promo").pixelInset.ToString());
        // At 1000x500 the label gets font size 10, the promo inset halves to 100x50, and the
        // damage flash covers the whole screen around its (0.5, 0.5) position.
        Assert.Equal("(-500, -250, 1000, 500)", Find<GUITexture>("damage").pixelInset.ToString());
    }

    [Fact]
    public void FireHidesAtOnceAndAfterEachActivation()
    {
        Levels.Start(1);
        GameObject fire = GameObject.Find("fire");
        Frames(1);
        Assert.False(fire.activeSelf);
        fire.SetActive(true);
        Frames(30);
        Assert.True(fire.activeSelf);
        Frames(1);
        // The fire is hidden on the first frame; reactivated, it stays visible for 30 frames and
        // is hidden on the 31st.
        Assert.False(fire.activeSelf);
    }
}
