// The start: does Unity's part. Builds each scene's objects as the Unity scene holds them,
// runs the stand-in's player loop and takes a player's typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Must be set before the first Frame: LoadLevel(0) only marks scene 0 pending, and that
        // Frame calls Builder(0), then runs each new script's OnEnable, Start and Update.
        Engine.Builder = Build;
        Application.LoadLevel(0);
        Engine.Frame();
        string line;
        // Ends when Application.Quit has set Stopped or input runs out; the Quit below then saves
        // the prefs once more.
        while (!Engine.Stopped && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        Application.Quit();
    }

    public static void Run(string command)
    {
        // At most two parts, so the argument keeps its spaces: "wait 1.5" gives "wait" and "1.5";
        // an empty line gives one empty word, which falls to the help text.
        string[] words = command.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "look":
                Console.WriteLine("scene " + Application.loadedLevel);
                // Each active root in creation order, then its active descendants depth first, so
                // lines follow the order Build made the objects, and hidden dialogs with
                // everything under them are skipped.
                foreach (Component c in Engine.Objects.Where(g => g.transform.parent == null && g.activeSelf)
                    .SelectMany(g => g.transform.GetComponentsInChildren<Component>()))
                {
                    if (c is Text text)
                    {
                        Console.WriteLine(text.name + ": " + text.text);
                    }
                    else if (c is Button button)
                    {
                        Console.WriteLine("[" + button.name + "]" + (button.interactable ? "" : " locked"));
                    }
                    else if (c is Image image && image.sprite != null)
                    {
                        Console.WriteLine(image.name + " <" + image.sprite.name + ">");
                    }
                }
                break;
            case "click":
                // First button of that name among objects active in the hierarchy: the pause and
                // game-over dialogs both hold Restart and Menu, and only a shown one can match.
                Button pressed = Engine.Active().Select(g => g.GetComponent<Button>())
                    .FirstOrDefault(b => b != null && b.name == argument);
                if (pressed == null)
                {
                    Console.WriteLine("no button " + argument);
                }
                else if (!pressed.interactable)
                {
                    Console.WriteLine(argument + " is locked");
                }
                else
                {
                    pressed.onClick.Invoke();
                    // One frame after the listeners, so a scene load they ask for is built before
                    // the next command.
                    Engine.Frame();
                }
                break;
            case "wait":
                // A bad number leaves seconds at 0, so no frame runs. Frames are seconds over
                // 0.02, rounded: 1.9 gives 95, and 0.01 gives 0 because Math.Round rounds 0.5 to
                // even.
                float.TryParse(argument, out float seconds);
                for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "kill":
                // Only active objects with the tag, in creation order, so kills take Enemy1 first.
                GameObject enemy = GameObject.FindGameObjectsWithTag("Enemies").FirstOrDefault();
                if (enemy == null)
                {
                    Console.WriteLine("no enemy left");
                    break;
                }
                // Removes the enemy from Engine.Objects at once; the reference still gives its
                // name below, and the next frame lets the level's scripts see one enemy fewer.
                UnityEngine.Object.Destroy(enemy);
                Console.WriteLine("killed " + enemy.name);
                Engine.Frame();
                break;
            case "gizmos":
                Engine.DrawGizmos();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("commands: look, click NAME, wait SECONDS, kill, gizmos, quit");
                break;
        }
    }

    // The scene builder: what scenes 0, 2 and 3 to 7 hold, wired as the inspector wires them.
    public static void Build(int level)
    {
        // Scene 1 and negative numbers build nothing, leaving an empty scene.
        if (level == 0)
        {
            Menu();
        }
        else if (level == 2)
        {
            Selection();
        }
        else if (level >= 3)
        {
            Level(level);
        }
    }

    static void Menu()
    {
        GameObject main = Make("MainMenu");
        main.AddComponent<AudioSource>();
        MainMenuScene menu = main.AddComponent<MainMenuScene>();
        menu.click = new AudioClip { name = "Click" };
        // The splash is its own active root while Mainmenu starts hidden, so the first look shows
        // only the splash.
        menu.spriterenderer = Make("Splash").AddComponent<Image>();
        menu.spriterenderer.sprite = new Sprite { name = "Splash" };
        menu.Mainmenu = Make("Mainmenu", null, false);
        GameObject canvas = Make("Canvas", menu.Mainmenu);
        MakeText("Title", canvas, "Sniper Assault");
        Make("Background", canvas);
        MakeText("Loading", canvas, "Loading...").gameObject.SetActive(false);
        GameObject buttons = Make("Buttons", canvas);
        // Loading_event runs before Playbutton, so the loading text is shown first.
        menu.Play = MakeButton("Play", buttons, () => { menu.Loading_event(); menu.Playbutton(); }).gameObject;
        menu.MoreApps = MakeButton("MoreApps", buttons, menu.MoreAppsLink).gameObject;
        MakeButton("RateUs", buttons, menu.Button_Rateus);
        // SendMessage calls Exitbutton by name on each MonoBehaviour of MainMenu; AudioSource is
        // not one, so only MainMenuScene answers.
        menu.Exit = MakeButton("Exit", buttons, () => menu.SendMessage("Exitbutton")).gameObject;
        menu.ExitDialoge = Make("ExitDialog", null, false);
        menu.Yes = MakeButton("Yes", menu.ExitDialoge, menu.Onyesclick).gameObject;
        menu.No = MakeButton("No", menu.ExitDialoge, () => menu.SendMessage("On_noClick")).gameObject;
    }

    static void Selection()
    {
        GameObject selection = Make("LevelSelection");
        selection.AddComponent<AudioSource>();
        LevelSelectionScript script = selection.AddComponent<LevelSelectionScript>();
        script.Click = new AudioClip { name = "Click" };
        script.locks = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            int chosen = i;
            // chosen is a new copy of i for each lambda; capturing i itself would give every
            // button 5 once the loop ends.
            script.locks[i] = MakeButton("Level" + (i + 1), null, () => script.CheckLevelIslocked(chosen)).transform;
        }
        script.Left = MakeButton("Left", null, script.LeftPosition).gameObject;
        script.Left.SetActive(false);
        script.Right = MakeButton("Right", null, script.RightPosition).gameObject;
        MakeButton("Select", null, script.Select);
        script.BackButton = MakeButton("Back", null, script.Back).gameObject;
        script.Loading = MakeText("Loading", null, "Loading...").gameObject;
        script.Loading.SetActive(false);
    }

    static void Level(int level)
    {
        GameObject camera = Make("Main Camera");
        camera.AddComponent<AudioSource>();
        GameManager manager = camera.AddComponent<GameManager>();
        manager.battle_sound = new AudioClip { name = "Battle" };
        manager.text_time = MakeText("TimerText");
        manager.text_kill = MakeText("Kills");
        manager.pointcounter = MakeText("Points", null, "0");
        manager.Pause_button = MakeButton("Pause");
        // Both dialogs start hidden and appear in look only once shown.
        manager.game_pause_dialog = Make("PauseDialog", null, false);
        manager.Resume_button = MakeButton("Resume", manager.game_pause_dialog);
        manager.Restart_gamepause = MakeButton("Restart", manager.game_pause_dialog);
        manager.Mainmenu_pause = MakeButton("Menu", manager.game_pause_dialog);
        manager.game_over_dialog = Make("GameOverDialog", null, false);
        // The image starts as GameOver; gameCompleteimage is kept aside, and after a win the tests
        // see Complete here.
        manager.game_over_dialog.AddComponent<Image>().sprite = new Sprite { name = "GameOver" };
        manager.gameCompleteimage = new Sprite { name = "Complete" };
        GameObject stats = Make("Stats", manager.game_over_dialog);
        MakeText("TimeText", stats);
        manager.text_kill_gameover = MakeText("KillsText", stats);
        GameObject buttons = Make("Buttons", manager.game_over_dialog);
        manager.Next_button = MakeButton("Next", buttons);
        manager.Restart_gameOver = MakeButton("Restart", buttons);
        manager.Mainmenu_gameover = MakeButton("Menu", buttons);
        GameObject weapons = Make("Weapons");
        manager.weapons = new[] { Make("MK11", weapons, false).transform, Make("M24", weapons, false).transform };
        manager.enemymanger = Make("EnemyManager").AddComponent<EnemyManager>();
        // Enemies per scene, indexed by level - 3: scene 3 gets 4, scene 4 gets 3, scenes 5 to 7
        // get 4; a higher scene falls past the array's end.
        for (int i = 1; i <= new[] { 4, 3, 4, 4, 4 }[level - 3]; i++)
        {
            GameObject enemy = Make("Enemy" + i);
            enemy.tag = "Enemies";
            enemy.AddComponent<PathManager>();
        }
        GameObject path = Make("Path");
        path.AddComponent<PathShow>();
        path.transform.position = new Vector3(5, 0, 5);
        for (int i = 1; i <= 3; i++)
        {
            // Node i sits at (10i, 0, 10 when i is odd, else 0): (10,0,10), (20,0,0), (30,0,10);
            // positions are plain values, so the Path's own (5,0,5) moves nothing.
            Make("Node" + i, path).transform.position = new Vector3(i * 10, 0, i % 2 * 10);
        }
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject made = new GameObject(name);
        // The GameObject constructor already added it to Engine.Objects, which fixes its place in
        // look's order.
        made.transform.SetParent(parent?.transform);
        made.SetActive(active);
        return made;
    }

    static Button MakeButton(string name, GameObject parent = null, Action click = null)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        // With no click, AddListener(null) adds nothing, so the button does nothing here unless a
        // script adds a listener.
        button.onClick.AddListener(click);
        return button;
    }

    static Text MakeText(string name, GameObject parent = null, string text = "")
    {
        Text made = Make(name, parent).AddComponent<Text>();
        made.text = text;
        return made;
    }
}
