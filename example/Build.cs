// The host's part that Unity's scene files would hold: the objects of a mission level, built in code.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a level's objects in code. A builder fills each inactive root before activating it,
/// except Player, whose root is left for the caller.
/// </summary>
public static class Build
{
    /// <summary>
    /// Index 0 is Survival and index i is the mission of day i. DataTransfer(1, 1) picks "Mission
    /// 1", and each description is made at the same index as its name, e.g. "Description of
    /// Survival".
    /// </summary>
    public static readonly string[] MissionNames = { "Survival", "Mission 1", "Mission 2", "Mission 3", "Mission 4", "Mission 5" };

    /// <summary>
    /// A root starts inactive, so that all its parts and fields are in place before Awake, as in a
    /// loaded scene; Activate it when done. A prefab stays outside every scene.
    /// </summary>
    public static GameObject Object(string name, string tag = "Untagged", GameObject parent = null, bool prefab = false)
    {
        // A prefab comes from Host.Prefab and stays active, because Instantiate copies the active
        // flag: a prefab turned off here would give copies that start off too.
        GameObject g = prefab ? Host.Prefab(name) : new GameObject(name);
        g.tag = tag;
        if (parent != null)
        {
            // Passing false keeps the child's local position as set. A child stays active, so it
            // wakes when its root is activated and needs no Activate of its own.
            g.transform.SetParent(parent.transform, false);
        }
        else if (!prefab)
        {
            g.SetActive(false);
        }
        return g;
    }

    /// <summary>
    /// Runs set on the new component at once. On an inactive root, the values set here are in place
    /// before Awake runs at Activate.
    /// </summary>
    public static T Add<T>(this GameObject g, Action<T> set = null) where T : Component, new()
    {
        T component = g.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    public static GameObject Activate(this GameObject g)
    {
        g.SetActive(true);
        return g;
    }

    /// <summary>
    /// Clips(4) gives four clips named "Clip 0" to "Clip 3". They hold no sound.
    /// </summary>
    public static AudioClip[] Clips(int count) => Enumerable.Range(0, count).Select(i => new AudioClip { name = "Clip " + i }).ToArray();

    /// <summary>The audio object with both masters, kept through scene loads.</summary>
    public static GameObject Audio()
    {
        // Both masters are children of this root, so the one Activate at the end wakes all three
        // objects together.
        GameObject audio = Object("AudioPlayer");
        audio.Add<AudioSettingsManager>();
        GameObject music = Object("MusicMaster", "BGMMaster", audio);
        music.Add<AudioSource>();
        music.Add<BGMMaster>(b => { b.BGMMusics = Clips(4); b.MaxVolume = 1; });
        GameObject effects = Object("SoundEffectMaster", "SFXMaster", audio);
        effects.Add<AudioSource>();
        effects.Add<SFXMaster>(s => s.soundEffects = Clips(12));
        return audio.Activate();
    }

    /// <summary>The "Data Transfer" object as the terminal leaves it: the day, and the mission chosen.</summary>
    public static DataTransfer DataTransfer(int day, int mission)
    {
        // PlayerStats must be on the object before Activate, because DataTransfer's Awake reads it
        // to turn the stat levels into values.
        GameObject g = Object("Data Transfer", "Data Transfer");
        g.Add<PlayerStats>();
        DataTransfer dt = g.Add<DataTransfer>(d =>
        {
            d.missionNames = MissionNames;
            d.missionDescriptions = MissionNames.Select(n => "Description of " + n).ToArray();
        });
        g.Add<DonDestroyOnLoadScript>();
        g.Activate();
        // The setters only store values, so they can follow Activate. With day 1 and mission 1,
        // the previous scene is "Hub Day 1" and the mission chosen is "Mission 1".
        dt.SetDay(day);
        dt.SetPreviousSceneName("Hub Day " + day);
        dt.SetMissionChosenName(dt.GetMissionName(mission));
        return dt;
    }

    public static GameObject Effect(string name)
    {
        GameObject effect = Object(name, prefab: true);
        effect.Add<SpriteRenderer>();
        effect.Add<DestroyLoL>();
        return effect;
    }

    public static Camera Camera()
    {
        GameObject g = Object("Main Camera", "MainCamera");
        g.transform.position = new Vector3(0, 0, -10);
        Camera camera = g.Add<Camera>();
        g.Add<CameraScript>(c => c.speed = 0.2f);
        // Pixelate.Start turns the component off when it has no shader or the shader is
        // unsupported, so a shader is given here to keep the effect running.
        g.Add<Pixelate>(p => p.shader = new Shader());
        // Activated now because GameMaster reads Camera.main, which finds only an enabled camera
        // tagged MainCamera; this must be built before GameMaster.
        g.Activate();
        return camera;
    }

    /// <summary>A player, inactive until GameMaster or the caller turns it on.</summary>
    public static GameObject Player(string name)
    {
        GameObject player = Object(name, "Player");
        player.Add<SpriteRenderer>();
        player.Add<Rigidbody2D>();
        player.Add<BoxCollider2D>();
        CapsuleCollider2D capsule = player.Add<CapsuleCollider2D>();
        GameObject spawner = Object("Bullet Spawner", parent: player);
        spawner.transform.localPosition = new Vector3(0.5f, 0, 0);
        GameObject shield = Object("Shield", "PlayerShield", player);
        SpriteRenderer shieldSprite = shield.Add<SpriteRenderer>();
        shield.Add<SlowScale>(s => { s.sr = shieldSprite; s.maxSize = 1.5f; s.speed = 0.1f; s.increase = false; });
        GameObject flash = Object("Muzzle Flash", parent: player);
        SpriteRenderer flashSprite = flash.Add<SpriteRenderer>();
        makeMeTransparentNow transparent = flash.Add<makeMeTransparentNow>(m => { m.sr = flashSprite; m.howFast = 0.1f; });

        // The bullet, time stop and after image are prefabs. They get no messages and
        // FindGameObjectsWithTag never returns them, so only their copies act.
        GameObject bullet = Object("Player Bullet", "PlayerBullet", prefab: true);
        bullet.Add<SpriteRenderer>();
        bullet.Add<BoxCollider2D>();
        bullet.Add<Rigidbody2D>();
        bullet.Add<PlayerBullet>();
        bullet.Add<OnDestroyedScript>();

        GameObject timeStop = Object("Time Stop", "TimeStop", prefab: true);
        SpriteRenderer timeStopSprite = timeStop.Add<SpriteRenderer>();
        // These references point into the time stop's own hierarchy, so Instantiate maps them onto
        // each copy's own SlowScale and SpriteRenderer.
        SlowScale timeStopScale = timeStop.Add<SlowScale>(s => { s.sr = timeStopSprite; s.maxSize = 4; s.speed = 0.2f; s.destroyWhenMinSize = true; });
        timeStop.Add<CircleCollider2D>();
        timeStop.Add<TimeStop>(t => { t.slowScale = timeStopScale; t.sr = timeStopSprite; });

        GameObject afterImage = Object("After Image", prefab: true);
        afterImage.Add<SpriteRenderer>();
        afterImage.Add<AfterImage>(a => a.effectOn = true);

        player.Add<PlayerScript>(p =>
        {
            p.playerGreen = new Sprite { name = "Green" };
            p.playerYellow = new Sprite { name = "Yellow" };
            p.playerRed = new Sprite { name = "Red" };
            p.playerBullet = bullet;
            p.bulletSpawner = spawner.transform;
            p.playerShield = shield;
            p.timeStopPrefab = timeStop;
            p.timeStopCooldown = 1;
            p.flashCooldown = 0.2f;
            p.diePrefab = Effect("Player Death");
            p.spawnPlayerPrefab = Effect("Player Spawn");
            p.CC2D = capsule;
            p.spawnTime = 0.5f;
            p.transMe = transparent;
            p.afterImagePrefab = afterImage;
        });
        return player;
    }

    public static GameObject Node(string name, Vector3 at)
    {
        GameObject node = Object(name, "Node");
        node.transform.position = at;
        node.Add<SpriteRenderer>();
        node.Add<BoxCollider2D>();
        // Program.cs counts the "Node" tag to know how many nodes are left.
        node.Add<EnemiesScript>(e => e.monsterName = EnemiesScript.monsters.Turret);
        node.Add<OnDestroyedScript>(o => { o.explosionPrefab = Effect("Node Explosion"); o.playSound = 5; });
        return node.Activate();
    }

    /// <summary>The GameMaster with its canvas: phase text, black screen and timer text.</summary>
    public static GameMaster GameMaster(GameObject player1, GameObject player2 = null)
    {
        GameObject canvasObject = Object("Canvas");
        Canvas canvas = canvasObject.Add<Canvas>();
        Text phase = Object("Phase Text", parent: canvasObject).Add<Text>();
        Image black = Object("Black Screen", parent: canvasObject).Add<Image>();
        Text timer = Object("Timer Text", parent: canvasObject).Add<Text>();
        canvasObject.Activate();
        // Without Camera() built first, this is null and reading its Pixelate below throws a
        // NullReferenceException.
        Camera camera = UnityEngine.Camera.main;
        GameObject g = Object("GameMaster", "GameMaster");
        GameMaster gameMaster = g.Add<GameMaster>(m =>
        {
            m.whichBgm = 3;
            m.phaseText = phase;
            m.blackScreen = black;
            m.pixelate = camera.GetComponent<Pixelate>();
            m.startEffect = true;
            m.startSpeed = 0.1f;
            m.player1 = player1;
            m.player2 = player2;
            m.timerText = timer;
            m.mainCamera = camera;
            m.uiCanvas = canvas;
        });
        g.Activate();
        return gameMaster;
    }

    /// <summary>A mission level: the camera, Player 1, a node at each place given, and the GameMaster.</summary>
    public static GameMaster MissionLevel(params Vector3[] nodes)
    {
        Camera();
        GameObject player = Player("Player 1");
        for (int i = 0; i < nodes.Length; i++)
        {
            // Nodes are lettered from A, so two places give "Node A" and "Node B".
            Node("Node " + (char)('A' + i), nodes[i]);
        }
        return GameMaster(player);
    }

    /// <summary>The pixel at which the main camera shows a world point, for aiming the mouse.</summary>
    public static Vector3 ScreenPoint(Vector3 world)
    {
        Camera camera = UnityEngine.Camera.main;
        // halfHeight * Screen.width is worked out first, in float, so the aspect ratio is not cut
        // down by int division: 5 * 1920 / 1080 is about 8.89.
        float halfHeight = camera.orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
        Vector3 at = camera.transform.position;
        // Inverts Camera.ScreenToWorldPoint. With the camera at (0, 0, -10), size 5 and a 1920 ×
        // 1080 screen, the point (8, 1.5) gives x = (8 / 8.89 + 1) / 2 × 1920 = 1824 and y = (1.5
        // / 5 + 1) / 2 × 1080 = 702.
        return new Vector3(((world.x - at.x) / halfWidth + 1) / 2 * Screen.width, ((world.y - at.y) / halfHeight + 1) / 2 * Screen.height, 0);
    }

    /// <summary>The physics the host stands in for: each player bullet within reach of a target touches it.</summary>
    public static void DeliverHits(string targetTag, float reach = 0.6f)
    {
        foreach (GameObject bullet in GameObject.FindGameObjectsWithTag("PlayerBullet"))
        {
            // Each bullet touches at most one target per call: the first in the tag list closer
            // than reach, measured in 3D. A bullet still in reach on the next call touches again.
            GameObject target = GameObject.FindGameObjectsWithTag(targetTag).FirstOrDefault(t => Vector3.Distance(t.transform.position, bullet.transform.position) < reach);
            if (target != null)
            {
                target.SendMessage("OnTriggerEnter2D", bullet.GetComponent<BoxCollider2D>());
            }
        }
    }
}
