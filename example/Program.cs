// The start: does the host's part of Unity's player for the game's scripts. It builds each scene's
// objects as the Unity scenes would, with blank placeholder sprites, clips and textures, loads scene
// 0, then reads commands from standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Player.Load(0);
for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (words.FirstOrDefault())
    {
        case "scene":
            Player.Load(int.TryParse(words[1], out var index) ? index : Player.Index(words[1]));
            break;
        case "axis":
            Player.Axes[words[1]] = float.Parse(words[2]);
            break;
        case "wait":
            Player.Wait(float.Parse(words[1]));
            break;
        case "send":
            var target = int.TryParse(words[1], out var number) ? Player.Objects[number] : Player.Objects.First(o => o.name == words[1]);
            target.SendMessage(words[2], words.Length < 4 ? null : int.TryParse(words[3], out var value) ? value : new AudioClip { name = words[3] });
            break;
        case "show":
            Scenes.Show();
            break;
    }
}

public static class Scenes
{
    public static void Register()
    {
        Player.Scenes[0] = ("Menu", Menu);
        Player.Scenes[1] = ("Difficulty", Difficulty);
        Player.Scenes[2] = ("Credits", Credits);
        Player.Scenes[3] = ("Game", Game);
        Player.Scenes[5] = ("End", End);
    }

    // Lists the scene's objects, numbered, with what the screen shows of each.
    public static void Show()
    {
        for (var i = 0; i < Player.Objects.Count; i++)
        {
            var o = Player.Objects[i];
            var line = $"{i} {o.name}{(o.activeSelf ? "" : " inactive")} {o.transform.position}";
            var sprite = o.GetComponent<SpriteRenderer>();
            var image = o.GetComponent<RawImage>();
            var animator = o.GetComponent<Animator>();
            var camera = o.GetComponent<Camera>();
            line += sprite == null ? "" : " sprite " + sprite.sprite?.name;
            line += image == null ? "" : " texture " + image.texture?.name;
            line += camera == null ? "" : " size " + camera.orthographicSize;
            foreach (var flag in new[] { "selected", "pressed" }.Where(flag => animator != null && animator.GetBool(flag)))
            {
                line += " " + flag;
            }
            Console.WriteLine(line);
        }
    }

    private static void Menu()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        Music();
        var controller = Controller<MenuButtonController>("MenuButtonController");
        foreach (var name in new[] { "Play", "Credits", "Quit" })
        {
            var button = new GameObject(name);
            button.AddComponent<Animator>();
            Wire(button.AddComponent<AnimatorFunctions>(), "menuButtonController", controller);
        }
    }

    private static void Difficulty()
    {
        var audio = Music();
        var controller = Controller<DifficultMenuButtonController>("DifficultMenuButtonController");
        string[] names = { "Normal", "Hard", "Back" };
        for (var i = 0; i < names.Length; i++)
        {
            var button = new GameObject(names[i]).AddComponent<DifficultMenuButton>();
            var functions = button.gameObject.AddComponent<DifficultAnimatorFunctions>();
            Wire(functions, "DifficultButtonController", controller);
            Wire(button, "DifficultButtonController", controller);
            Wire(button, "animator", button.gameObject.AddComponent<Animator>());
            Wire(button, "difficultAnimatorFunctions", functions);
            Wire(button, "thisIndex", i);
            button.audioControl = audio;
        }
    }

    private static void Credits()
    {
        Music();
        new GameObject("Back").AddComponent<BotaoCred>();
    }

    private static void Game()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        var game = new GameObject("GameControl").AddComponent<GameControl>();
        game.pdPatch = game.gameObject.AddComponent<LibPdInstance>();
        var card = new GameObject("Card");
        Player.Objects.Remove(card);
        card.AddComponent<SpriteRenderer>();
        var token = card.AddComponent<MainToken>();
        token.back = new Sprite { name = "back" };
        token.faces = Enumerable.Range(0, 18).Select(i => new Sprite { name = "face" + i }).ToArray();
        Wire(game, "token", token);
        game.text = new GameObject("WinText");
        game.treeSprites = Pictures("Tree", 18);
        game.hartSprites = Pictures("Heart", 8);
        game.crowSprites = Pictures("Crow", 8);
    }

    private static void End()
    {
        var gif = new GameObject("GIF").AddComponent<GIF>();
        gif.gameObject.AddComponent<RawImage>();
        gif.frames = Enumerable.Range(0, 3).Select(i => new Texture2D { name = "frame" + i }).ToArray();
    }

    private static AudioController Music()
    {
        var audio = new GameObject("AudioController").AddComponent<AudioController>();
        audio.audioControl = audio.gameObject.AddComponent<LibPdInstance>();
        return audio;
    }

    private static T Controller<T>(string name) where T : DifficultMenuButtonController, new()
    {
        var controller = new GameObject(name).AddComponent<T>();
        controller.gameObject.AddComponent<AudioSource>();
        Wire(controller, "maxIndex", 2);
        return controller;
    }

    private static GameObject[] Pictures(string name, int count)
    {
        var pictures = Enumerable.Range(0, count).Select(i => new GameObject(name + i)).ToArray();
        foreach (var picture in pictures)
        {
            picture.SetActive(false);
        }
        return pictures;
    }

    // Sets a serialized field, private ones included, as a Unity scene does when it loads.
    private static void Wire(object target, string field, object value)
    {
        for (var type = target.GetType(); ; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
    }
}
