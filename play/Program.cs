using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads scene 0 and plays from typed commands, one a line, until quit, the end of
/// input or Application.Quit. The console log (Debug.Log) goes to standard error.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.NftUrl = args.FirstOrDefault();
        Scenes.Register();
        UnityEngine.Random.InitState(1);
        Host.Load(0);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Out.Write(Run(line));
    }

    /// <summary>
    /// Runs one command and gives what it prints.
    /// </summary>
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        string rest = string.Join(" ", words.Skip(1));
        KeyCode key = KeyCode.None;
        bool isKey = words.Length == 2 && Enum.TryParse(words[1], true, out key) && key != KeyCode.None;
        if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out int frames))
        {
            for (int i = 0; i < frames && !Host.QuitRequested; i++)
                Host.Step();
        }
        else if ((words[0] == "hold" || words[0] == "release" || words[0] == "press") && isKey)
        {
            Input.SetKey(key, words[0] != "release");
            if (words[0] == "press")
            {
                Host.Step();
                Input.SetKey(key, false);
            }
        }
        else if (words[0] == "mouse" && words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y))
            Input.mousePosition = new Vector3(x, y, 0);
        else if (words[0] == "click" && words.Length > 1)
        {
            Button button = Host.Live().Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.gameObject.name == rest);
            if (button == null)
                return "no button " + rest + "\n";
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }
        else if (words[0] == "pick" && words.Length > 2 && int.TryParse(words[^1], out int value))
        {
            string name = string.Join(" ", words.Skip(1).SkipLast(1));
            TMP_Dropdown dropdown = Host.Live().Select(g => g.GetComponent<TMP_Dropdown>()).FirstOrDefault(d => d != null && d.gameObject.name == name);
            if (dropdown == null)
                return "no dropdown " + name + "\n";
            dropdown.value = value;
        }
        else if (words[0] == "show" && words.Length == 1)
            return Show();
        else
            return "unknown command: " + command.Trim() + "\n";
        return "";
    }

    /// <summary>
    /// The screen: open panels, buttons, labels, the characters shown, bullets, pick-ups, where the
    /// player, the base, the enemies and the camera are, and the NFT board's image.
    /// </summary>
    public static string Show()
    {
        StringWriter o = new StringWriter();
        o.WriteLine($"scene {UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex}, frame {Time.frameCount}, time scale {Time.timeScale}");
        o.WriteLine("panels: " + string.Join(", ", Scenes.Panels.Where(p => p != null && p.activeInHierarchy).Select(p => p.name)));
        o.WriteLine("buttons: " + string.Join(", ", Host.Live().Where(g => g.GetComponent<Button>() != null).Select(g => g.name)));
        foreach (GameObject g in Host.Live().Where(g => g.GetComponent<TMP_Text>() != null && g.transform.parent?.gameObject.tag != "Enemy"))
            o.WriteLine($"label {g.name}: {g.GetComponent<TMP_Text>().text?.Replace("\n", " ")}");
        CharacterSelection selection = UnityEngine.Object.FindObjectOfType<CharacterSelection>();
        if (selection != null)
            o.WriteLine("character shown: " + string.Join(", ", selection.characters.Where(c => c.activeSelf).Select(c => c.name)));
        o.WriteLine("bullets flying: " + Host.Live().Count(g => g.name.EndsWith("(Clone)") && g.tag.EndsWith("Bullet")));
        if (Host.Live().Any(g => g.name == "Laser"))
            o.WriteLine("laser on");
        foreach (GameObject g in Host.Live().Where(g => g.tag == "Resource" || g.tag == "Module"))
            o.WriteLine($"{g.tag.ToLower()} {g.name} at {g.transform.position}");
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
            o.WriteLine($"player at {player.transform.position} facing {player.transform.forward}, aiming {player.GetComponent<Shootin>().shootpoint.forward}");
        BaseController baseController = UnityEngine.Object.FindObjectOfType<BaseController>();
        if (baseController != null)
            o.WriteLine($"base at {baseController.transform.position}");
        foreach (EnemyAITest enemy in Host.Live().Select(g => g.GetComponent<EnemyAITest>()).Where(e => e != null))
            o.WriteLine($"enemy {enemy.gameObject.name} at {enemy.transform.position} {enemy.healthtext.text}, after {enemy.Target?.name}");
        ImportNFTIPFS board = UnityEngine.Object.FindObjectOfType<ImportNFTIPFS>();
        if (board != null)
            o.WriteLine("NFT board: " + (board.GetComponent<MeshRenderer>().material.mainTexture is Texture2D image ? $"an image of {image.bytes.Length} bytes" : "no image"));
        if (Camera.main != null)
            o.WriteLine($"camera at {Camera.main.transform.position}");
        return o.ToString();
    }
}
