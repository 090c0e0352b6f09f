using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out one level in code, with the values a scene would give its objects, and runs its frames.
/// </summary>
public static class Level
{
    public const string Name = "Level";
    public static GameObject Hud;
    public static PauseMenu Pause;
    public static QuitScript QuitButton;
    public static ButtonScript SceneButton;

    // An object in the running scene, with a box collider of w x h unless w is 0
    public static GameObject Make(string name, string tag, float x, float y, float w = 1, float h = 1, bool trigger = false)
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y);
        if (w > 0)
        {
            Collider2D box = g.AddComponent<Collider2D>();
            box.size = new Vector2(w, h);
            box.isTrigger = trigger;
        }
        Host.Add(g);
        return g;
    }

    // The whole level, with the chosen player script
    public static MonoBehaviour Build(bool first)
    {
        Host.Reset(Name);
        Platform();
        MonoBehaviour player = Player(first);
        Camera(player.gameObject);
        Block(4);
        for (int x = 20; x <= 30; x += 5)
        {
            Enemy(x, player.transform);
        }
        PickUp("BulletTwo", -3, !first);
        PickUp("Armor", -5);
        PickUp("HP", -7);
        PickUp("SpeedUp", -9);
        Portal(45, 70, player.gameObject);
        MoveScene(-20);
        PickUp("GM", 100);
        PauseMenu();
        return player;
    }

    // Runs whole frames of 0.02 s with these keys held, until the level ends
    public static void Step(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames && Host.LoadedScene == Name && !Host.QuitRequested; i++)
        {
            Host.Frame(0.02f, keys);
        }
    }

    public static GameObject Platform() => Make("Platform", "platform", 40, -0.5f, 140, 1);

    // A bullet prefab: not in the scene until it is fired
    public static GameObject Bullet(string tag, int speed, float duration)
    {
        GameObject g = new GameObject(tag) { tag = tag };
        g.AddComponent<Collider2D>().size = new Vector2(0.2f, 0.2f);
        g.AddComponent<Rigidbody2D>().gravityScale = 0;
        BulletBehaviour bullet = g.AddComponent<BulletBehaviour>();
        bullet.speed = speed;
        bullet.duration = duration;
        return g;
    }

    // The player standing on the platform, its spawn point in front, and its bars on the HUD
    public static MonoBehaviour Player(bool first, float x = 0)
    {
        GameObject p = Make("Player", "Player", x, 0.5f);
        p.AddComponent<Rigidbody2D>();
        GameObject spawn = new GameObject("SpawnPoint");
        spawn.transform.position = new Vector3(x + 1, 0.5f);
        spawn.transform.parent = p.transform;
        Hud = Make("HUD", "Untagged", 0, 0, 0);
        MonoBehaviour script = first ? p.AddComponent<CharacterBehaviour>() : p.AddComponent<CharacterTwoBehaviour>();
        Host.SetField(script, "jumpForce", 5);
        Host.SetField(script, "spawnPoint", spawn.transform);
        Host.SetField(script, "charBullets", new List<GameObject> { Bullet("Bullet", 10, 2), Bullet("PowerBullet", 12, 2), Bullet("SSbullet", 15, 3) });
        Host.SetField(script, first ? "ssSlider" : "ultimateTimerSlider", Bar());
        AudioSource audio = p.AddComponent<AudioSource>();
        if (!first)
        {
            Host.SetField(script, "ArmorSlider", Bar());
            Host.SetField(script, "HPslider", Bar());
            Host.SetField(script, "aSource", audio);
            foreach (string clip in new[] { "BulletSfx", "PBulletSfx", "SSbulletSfx", "PlayerHurt" })
            {
                Host.SetField(script, clip, new AudioClip(clip));
            }
            Host.SetField(script, "loadlevel", "Level2");
            Host.SetField(script, "GameOver", "GameOver");
        }
        return script;
    }

    private static Slider Bar()
    {
        Slider bar = Hud.AddComponent<Slider>();
        bar.maxValue = 10;
        return bar;
    }

    public static GameObject Camera(GameObject player)
    {
        GameObject camera = Make("Camera", "MainCamera", 0, 0, 0);
        camera.transform.position = player.transform.position + new Vector3(0, 2, -10);
        camera.AddComponent<CameraFollow>().player = player;
        return camera;
    }

    public static EnemyBehaviour Enemy(float x, Transform target)
    {
        GameObject g = Make("Enemy", "Enemy", x, 0.5f);
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<SpriteRenderer>();
        EnemyBehaviour enemy = g.AddComponent<EnemyBehaviour>();
        enemy.target = target;
        enemy.aSource = g.AddComponent<AudioSource>();
        enemy.EnemyHurtSfx = new AudioClip("EnemyHurtSfx");
        return enemy;
    }

    public static void Block(float x) => Make("Block", "Untagged", x, 0.5f).AddComponent<Block>();

    public static GameObject PickUp(string tag, float x, bool trigger = true) => Make(tag, tag, x, 0.5f, 1, 1, trigger);

    public static GameObject Portal(float x, float telportX, GameObject player)
    {
        Portal portal = Make("Portal", "Untagged", x, 0.5f, 1, 1, true).AddComponent<Portal>();
        portal.Telport = Make("Telport", "Untagged", telportX, 0.5f, 0);
        portal.Player = player;
        return portal.Telport;
    }

    public static void MoveScene(float x)
    {
        MoveScene move = Make("MoveScene", "Untagged", x, 0.5f, 1, 1, true).AddComponent<MoveScene>();
        Host.SetField(move, "loadlevel", "Level3");
    }

    // The pause menu, hidden, with its buttons; Escape hides the player's HUD
    public static void PauseMenu()
    {
        GameObject menu = Make("PauseMenuUI", "Untagged", 0, 0, 0);
        menu.SetActive(false);
        Pause = Make("Canvas", "Untagged", 0, 0, 0).AddComponent<PauseMenu>();
        Pause.PMenuUI = menu;
        Pause.PlayerCanvasUI = Hud;
        QuitButton = menu.AddComponent<QuitScript>();
        SceneButton = menu.AddComponent<ButtonScript>();
    }
}
