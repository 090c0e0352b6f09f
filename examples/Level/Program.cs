using System;
using System.Linq;
using UnityEngine;

// Plays the level from standard input: each line holds the keys held and, optionally, how many
// frames that lasts; or "click Resume", "click Quit", "click Scene N" for a menu button.
bool first = args.Length > 0 && args[0] == "CharacterBehaviour";
MonoBehaviour player = Level.Build(first);
int frames = 0;
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int count = 1;
    if (words.Length > 0 && words[0] == "click")
    {
        // A button can only be pressed while the menu shows
        if (!Level.Pause.PMenuUI.activeSelf)
        {
            Console.WriteLine("the menu is not shown");
        }
        else if (words.Length > 1 && words[1] == "Resume")
        {
            Level.Pause.Resume();
        }
        else if (words.Length > 1 && words[1] == "Quit")
        {
            Level.QuitButton.QuitGame();
        }
        else if (words.Length > 2 && words[1] == "Scene" && int.TryParse(words[2], out int index))
        {
            Level.SceneButton.ChangToScene(index);
        }
        else
        {
            Console.WriteLine("buttons: Resume, Quit, Scene N");
        }
        words = new string[0];
    }
    else if (words.Length > 0 && int.TryParse(words[^1], out count))
    {
        words = words[..^1];
    }
    KeyCode[] keys = new KeyCode[words.Length];
    bool known = true;
    for (int i = 0; i < words.Length; i++)
    {
        known &= Enum.TryParse(words[i], out keys[i]);
    }
    if (!known)
    {
        Console.WriteLine("keys: " + string.Join(" ", Enum.GetNames<KeyCode>()));
        continue;
    }
    count = Math.Max(count, 1);
    Level.Step(count, keys);
    frames += count;

    if (Host.QuitRequested)
    {
        Console.WriteLine("Quit: the game has stopped");
        break;
    }
    if (Host.LoadedScene != Level.Name)
    {
        Console.WriteLine("scene " + Host.LoadedScene + " loaded: the level has ended");
        break;
    }
    string stats = player switch
    {
        CharacterTwoBehaviour p => $"HP {p.GetCharHP()} armor {p.GetCharArmor()} ult {p.ultimateTimerSlider.value:0.00} bullet {p.GetCharCurrentBulletIndex()} speed {p.GetCharMovespeed()}",
        CharacterBehaviour p => $"HP {p.GetcharHP()} armor {p.GetcharArmor()} ult {p.ssSlider.value:0.00} bullet {p.GetCharCurrentBulletIndex()} speed {p.GetcharSpeed()}",
        _ => "",
    };
    string enemies = string.Join(", ", Host.Objects.Select(g => g.GetComponent<EnemyBehaviour>()).Where(e => e).Select(e => $"{e.health} at {e.transform.position.x:0.00}"));
    Console.WriteLine($"t {frames * 0.02f:0.00} | player {Place(player.transform)} facing {(player.transform.eulerAngles.y == 180 ? "left" : "right")} | {stats}"
        + $" | camera {Place(Camera())} | enemies {(enemies == "" ? "none" : enemies)} | bullets {Host.Objects.Count(g => g.GetComponent<BulletBehaviour>())}"
        + $" | paused {(PauseMenu.isPause ? "yes" : "no")} | scene {Host.LoadedScene}");
}

static string Place(Transform t) => $"({t.position.x:0.00}, {t.position.y:0.00})";

static Transform Camera() => Host.Objects.First(g => g.GetComponent<CameraFollow>()).transform;
