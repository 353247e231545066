// The engine's part that the scenes play: builds each level's objects with the values a scene would hold.
using UnityEngine;

public static class Levels
{
    /// <summary>
    /// Game reads these while it builds level 1, so Start sets them before Engine.Start. Both stay
    /// null when the host passes no settings.
    /// </summary>
    public static string settingsUrl, settingsId;

    /// <summary>Starts afresh on a level; the host and the tests begin here.</summary>
    public static void Start(int level, string url = null, string id = null)
    {
        settingsUrl = url;
        settingsId = id;
        // This must be assigned before Engine.Start, which loads the level at once and calls
        // buildLevel; if it were left null, that call would throw.
        Engine.buildLevel = Build;
        Engine.Start(level);
    }

    static void Build(int level)
    {
        // Any level other than 0, 1 and 2 builds nothing and leaves the scene empty.
        if (level == 0) Splash();
        if (level == 1) Game();
        if (level == 2) new GameObject("shop").AddComponent<shop>();
    }

    static void Splash()
    {
        Splash splash = new GameObject("Splash").AddComponent<Splash>();
        splash.sr = new GameObject("logo").AddComponent<SpriteRenderer>();
        splash.sr.color = new Color(1, 1, 1, 0);
        splash.timer = 3;
        splash.littleRAM = new Texture2D(256, 128);
        // The tests expect a machine with 800 megabytes or more to reach level 1 after the
        // three-second timer. A machine with 799 stays on the splash and draws one texture.
        splash.minRam = 800;
    }

    static void Game()
    {
        GameObject flash = new GameObject("damage");
        flash.transform.position = new Vector3(0.5f, 0.5f, 0);
        flash.AddComponent<GUITexture>();
        flash.AddComponent<damage>();

        // Prefabs stay out of the scene and never run. Instantiate clones them and repoints any
        // field that held the prefab at the clone, so MoveCounter.text names each popup's own
        // object.
        GameObject counter = Engine.Prefab("counter");
        counter.AddComponent<MoveCounter>().text = counter;
        counter.AddComponent<TextMesh>();
        counter.AddComponent<Rigidbody>();
        GameObject enemy = Engine.Prefab("enemy");
        // IncScore keeps the counter prefab itself, which is not part of the enemy, so Instantiate
        // of an enemy leaves this field unchanged.
        enemy.AddComponent<IncScore>().counter = counter;
        enemy.AddComponent<ScoreIteration>();

        GameObject player = new GameObject("Player");
        // With the player at (0, 1, 0), the tests expect an enemy killed at the respawn point (0,
        // 1, 20) to score 20.
        player.transform.position = new Vector3(0, 1, 0);
        Parser parser = player.AddComponent<Parser>();
        parser.url = settingsUrl;
        parser.id = settingsId;
        // This is a 64-wide placeholder; the tests wait for it to become the 120-wide image named
        // on the settings page.
        parser.image = new Texture2D(64, 64);
        parser.showRect = new Rect(0.02f, 0.8f, 0.2f, 0.1f);
        vp_FPSPlayer fps = player.AddComponent<vp_FPSPlayer>();
        fps.m_Health = 10;
        fps.ragdol = Engine.Prefab("ragdoll");
        fps.text = new GameObject("death text").AddComponent<GUIText>();
        fps.text.enabled = false;
        fps.damage1 = flash.GetComponent<GUITexture>();
        fps.parser = parser;

        new GameObject("Score").AddComponent<Score>().style = new GUIStyle();
        GenerationEnemy waves = new GameObject("GenerationEnemy").AddComponent<GenerationEnemy>();
        waves.enemys = new[] { enemy };
        waves.interval = 100;
        waves.radius = 45;
        waves.reduce = 0.97f;
        generateStopEnemy respawn = new GameObject("generateStopEnemy").AddComponent<generateStopEnemy>();
        respawn.transform.position = new Vector3(0, 1, 20);
        respawn.enemyPrefab = enemy;
        respawn.time = 100;

        menu_lvl menu = new GameObject("menu").AddComponent<menu_lvl>();
        menu.skin = new GUIStyle();
        menu.cam = new GameObject("Main Camera").AddComponent<Camera>();
        menu.menus = new GameObject("menus");
        menu.menus.SetActive(false);

        GameObject promo = new GameObject("promo");
        // The tests expect this inset to scale to 100x50 on a 1000x500 screen, and a tap 5 pixels
        // above the bottom-left corner to open the store.
        promo.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 200, 100);
        promo.AddComponent<ugolGUI>();
        promo.AddComponent<ScaleGUIElement>();
        GameObject label = new GameObject("label");
        label.AddComponent<GUIText>();
        label.AddComponent<RuleMyFontSize>();
        new GameObject("fire").AddComponent<removeFire>();
        GameObject ads = new GameObject("ADmob");
        ads.AddComponent<ADmob>();
        ads.AddComponent<PCRule>();
    }
}
