// The host: does what the engine's player would, loading a scene, running the frames and taking
// typed commands (click, key, aim, shoot, wait), and prints the screen after each.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Start(string scene)
    {
        Engine.Reset();
        Load(scene);
    }

    /// <summary>Loads a scene and runs its first frame.</summary>
    public static void Load(string scene)
    {
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene(scene);
        Frame();
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "mainmenu") Scenes.MainMenu();
        else if (scene.name == "gameplay") Scenes.Gameplay();
        else if (scene.name == "inputdemo") Scenes.InputDemo();
    }

    /// <summary>One frame, and the first frame of a scene that it loads.</summary>
    static void Frame()
    {
        string scene = SceneManager.GetActiveScene().name;
        Engine.Step();
        if (SceneManager.GetActiveScene().name != scene) Engine.Step();
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime) && !Engine.quit; i++) Engine.Step();
    }

    /// <summary>Runs one command line; false when it is not a command.</summary>
    public static bool Command(string line)
    {
        var words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                var button = UnityEngine.Object.FindObjectsOfType<Button>().LastOrDefault(b => b.name == arg);
                if (button == null) Engine.Print("no button " + arg);
                else if (!button.interactable) Engine.Print(arg + " is locked");
                else button.onClick.Invoke();
                Frame();
                return true;
            case "key":
                if (!Enum.TryParse(arg, out KeyCode key)) { Engine.Print("no key " + arg); return true; }
                Engine.SetKey(key, true, false);
                Engine.Step();
                Engine.SetKey(key, false, true);
                Frame();
                Engine.SetKey(key, false, false);
                return true;
            case "aim":
                var target = GameObject.Find(arg);
                if (target == null) Engine.Print("no " + arg);
                else View().transform.LookAt(target.transform.position);
                Frame();
                return true;
            case "shoot":
                if (Physics.Raycast(View().ViewportPointToRay(new Vector3(0.5f, 0.5f, 0)), out var hit))
                {
                    var arrow = new GameObject("arrow");
                    arrow.transform.position = hit.point;
                    arrow.AddComponent<Collider>().radius = 0.05f;
                    arrow.AddComponent<ArrowObject>();
                }
                Frame();
                return true;
            case "wait":
                Wait(float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s) ? s : 0);
                return true;
        }
        return false;
    }

    static Camera View() => UnityEngine.Object.FindObjectsOfType<Camera>().First();

    public static string Screen()
    {
        var screen = new StringBuilder("== " + SceneManager.GetActiveScene().name.ToUpperInvariant() + " ==\n");
        foreach (var c in UnityEngine.Object.FindObjectsOfType<Behaviour>().Where(c => c.enabled))
        {
            if (c is Button b) screen.Append("button " + b.name + (b.interactable ? "" : " (locked)") + "\n");
            else if (c is Text t) screen.Append("text " + t.name + ": " + t.text + "\n");
            else if (c is Image i) screen.Append("image " + i.name + ": " + i.fillAmount.ToString("0.##") + " " + i.color + "\n");
        }
        foreach (var draw in Engine.gui) screen.Append("gui: " + draw + "\n");
        return screen.ToString();
    }

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "mainmenu");
        Engine.Print(Screen());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            if (!Command(line)) Engine.Print("commands: click NAME, key NAME, aim NAME, shoot, wait SECONDS");
            else if (!Engine.quit) Engine.Print(Screen());
        }
    }
}
