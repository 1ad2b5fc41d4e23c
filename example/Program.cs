// The host's part: sets the data folder, gives the engine stand-in the three scenes, loads LoadingScene and turns
// typed commands into frames, clicks, touches, keys and contacts, printing what a player would see.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // An optional first argument replaces the data folder and is made absolute, so a relative
        // path resolves against the current directory. CreateDirectory does nothing when the
        // folder already exists.
        if (args.Length > 0) Application.persistentDataPath = Path.GetFullPath(args[0]);
        Directory.CreateDirectory(Application.persistentDataPath);
        // Each scene is read from Scenes/<name>.json beside the program's binaries, so the working
        // directory does not matter.
        foreach (string scene in new[] { "LoadingScene", "MainMenu", "GameRoom" })
            Host.SetScene(scene, Path.Combine(AppContext.BaseDirectory, "Scenes", scene + ".json"));
        // This is set before the first scene loads, so code run during that load already sees the
        // device language.
        Application.systemLanguage = DeviceLanguage(System.Globalization.CultureInfo.CurrentUICulture);
        Host.Echo = true;
        Host.LoadScene("LoadingScene");
        // This is the same call the wait command makes, here with 3, before any typed command is
        // read.
        Host.Run(3f);
        string line;
        // QuitRequested is tested before ReadLine, so no further line is consumed once the game
        // has asked to quit. A null line (input closed, e.g. a piped script ended) also stops the
        // loop.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Only spaces separate words and empty words are dropped: "  click   Play " gives
            // ["click", "Play"]. Tabs stay inside words.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with '#' are skipped without echo, so
            // command scripts can carry comments.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            // Only parse and argument errors are printed as "? message", and the loop goes on. A
            // missing argument such as a bare "wait" surfaces here as IndexOutOfRangeException
            // from words[1]; any other exception ends the program.
            try { Execute(words); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("? " + e.Message); }
        }
    }

    // The device's language: the user interface culture (LANG), English when none is set.
    static SystemLanguage DeviceLanguage(System.Globalization.CultureInfo culture)
    {
        while (!culture.IsNeutralCulture && !culture.Equals(culture.Parent)) culture = culture.Parent;
        // The loop climbs from a specific culture to its neutral one (fr-FR to fr), or stops at
        // the invariant culture, whose parent is itself. The invariant culture has the empty name
        // and maps to English.
        if (culture.Name == "") return SystemLanguage.English;
        // The neutral culture's English name must spell a SystemLanguage member exactly
        // (case-sensitive): fr gives "French" and SystemLanguage.French; any other name gives
        // Unknown.
        return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
    }

    /// <summary>
    /// Arguments are read by position, so a command with too few words throws and is reported by
    /// Main.
    /// </summary>
    static void Execute(string[] words)
    {
        switch (words[0])
        {
            // Numbers use the invariant culture, so "0.5" parses whatever the device language.
            case "wait": Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "click":
                // A frame is still run when nothing matched the name.
                if (!Host.Click(words[1])) Console.WriteLine("(nothing to click: " + words[1] + ")");
                Host.Frame();
                break;
            // Touch and drag both press the pointer at the given point; only release sends it up.
            case "touch": Pointer(words, true); break;
            case "drag": Pointer(words, true); break;
            case "release": Pointer(words, false); break;
            // Key names match KeyCode ignoring case ("space" gives Space); an unknown name throws
            // ArgumentException, printed as "? ...".
            case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Host.Frame(); break;
            case "hit":
            case "leave":
                // Both names are looked up first; the message names the first one that is missing.
                GameObject a = Host.Find(words[1]), b = Host.Find(words[2]);
                if (a == null || b == null) { Console.WriteLine("(no object " + (a == null ? words[1] : words[2]) + ")"); break; }
                bool leave = words[0] == "leave";
                // Without a speed, a trigger on a is tried first, then one on b, and the trigger's
                // object is always passed first. A fourth word skips triggers and forces a
                // collision, e.g. "hit Ball Wall 5" collides at speed 5. A "leave" given a speed,
                // or with no trigger on either object, only runs the frame.
                if (words.Length < 4 && Host.HasTrigger(a)) Host.Trigger(a, b, leave);
                else if (words.Length < 4 && Host.HasTrigger(b)) Host.Trigger(b, a, leave);
                else if (!leave) Host.Collide(a, b, words.Length > 3 ? float.Parse(words[3], CultureInfo.InvariantCulture) : (float?)null);
                Host.Frame();
                break;
            case "screen": Screen(); break;
            case "look": Look(words[1]); break;
            // An unknown command prints the usage line; it is not treated as an error.
            default: Console.WriteLine("? commands: wait S, click NAME, touch X Y, drag X Y, release X Y, key NAME, hit A B [SPEED], leave A B, screen, look NAME"); break;
        }
    }

    /// <summary>
    /// words[1] and words[2] are world coordinates, z 0. They are turned into screen pixels through
    /// the main camera; without one, (3, 2) is passed on unchanged as screen (3, 2).
    /// </summary>
    static void Pointer(string[] words, bool down)
    {
        var world = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
        Camera camera = Camera.main;
        Host.SetMouse(camera != null ? (Vector2)camera.WorldToScreenPoint(world) : (Vector2)world, down);
        Host.Frame();
    }

    static void Screen()
    {
        // A time scale of 0 means the game is frozen; 1 is normal speed.
        Console.WriteLine("Scene: " + Host.ActiveScene + "   time scale " + Time.timeScale);
        // Only roots that are themselves active are named here.
        Console.WriteLine("Objects: " + string.Join(", ", Host.Roots().Where(r => r.activeSelf).Select(r => r.name)));
        foreach (GameObject root in Host.Roots().ToList())
        {
            // Legacy labels are shown only when enabled and non-empty, with newlines written as \n
            // so each label stays on one line. GetComponentsInChildren skips inactive objects by
            // default.
            foreach (Text text in root.GetComponentsInChildren<Text>().Where(t => t.enabled && t.text != ""))
                Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", "\\n"));
            // TextMesh Pro labels are printed unfiltered, even when empty, and their newlines are
            // not escaped.
            foreach (TMPro.TextMeshPro text in root.GetComponentsInChildren<TMPro.TextMeshPro>())
                Console.WriteLine("  " + text.name + ": " + text.text);
        }
        // Buttons are listed only when enabled and interactable.
        Console.WriteLine("Buttons: " + string.Join(", ", Host.Roots().SelectMany(r => r.GetComponentsInChildren<Button>()).Where(b => b.enabled && b.IsInteractable()).Select(b => b.name)));
        // The HUD line appears only when hearts exist. It counts hearts that are not IsUsed; the
        // bullet count prints empty when no UI_BulletsList is found.
        var hearts = UnityEngine.Object.FindObjectsOfType<UI_Heart>();
        if (hearts.Length > 0)
            Console.WriteLine("HUD: hearts " + hearts.Count(h => !h.IsUsed) + ", bullets " + UnityEngine.Object.FindObjectOfType<UI_BulletsList>()?.BulletsLeft);
        // StartsWith also matches instantiated copies, whose names gain "(Clone)".
        var level = Host.Roots().FirstOrDefault(r => r.name.StartsWith("Level_"));
        // Only the level's direct children are listed, with 2D world positions.
        if (level != null)
            Console.WriteLine("Level: " + string.Join(", ", level.GetComponentsInChildren<Transform>().Where(t => t.parent == level.transform).Select(t => t.name + " " + (Vector2)t.position))
                + "   bullets in flight: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<BulletBehaviour>().Select(b => (Vector2)b.transform.position)));
        // The position shown is that of the child named Platform, not of the platform object
        // itself.
        foreach (PlatformBehaviour platform in UnityEngine.Object.FindObjectsOfType<PlatformBehaviour>())
            Console.WriteLine("  " + platform.name + ": platform at " + (Vector2)platform.transform.Find("Platform").position);
        // "solid" reflects whether the block's Rigidbody2D is simulated.
        foreach (UnityEngine.U2D.SpriteShapeController block in UnityEngine.Object.FindObjectsOfType<UnityEngine.U2D.SpriteShapeController>())
            Console.WriteLine("  " + block.name + ": " + block.spriteShape.name + (block.GetComponent<Rigidbody2D>().simulated ? ", solid" : ", not solid"));
    }

    // One line for the object and each of its children: active or not, position, angle, sprite, line and sound.
    static void Look(string name)
    {
        GameObject target = Host.Find(name);
        if (target == null) { Console.WriteLine("(no object " + name + ")"); return; }
        // Passing true includes inactive descendants, unlike Screen, and the target itself comes
        // first.
        foreach (Transform t in target.GetComponentsInChildren<Transform>(true))
        {
            // The z angle is rounded to whole degrees: 89.6 prints as 90.
            string line = "  " + t.name + (t.gameObject.activeInHierarchy ? " active" : " inactive") + " at " + (Vector2)t.position
                + " angle " + t.eulerAngles.z.ToString("F0", CultureInfo.InvariantCulture);
            // An Image's sprite is preferred; the SpriteRenderer's sprite is used when there is no
            // Image or its sprite is null.
            Sprite sprite = t.GetComponent<Image>()?.sprite ?? t.GetComponent<SpriteRenderer>()?.sprite;
            if (sprite != null) line += ", sprite " + sprite.name;
            LineRenderer aimLine = t.GetComponent<LineRenderer>();
            if (aimLine != null) line += ", line " + (aimLine.enabled ? "on" : "off");
            AudioSource audio = t.GetComponent<AudioSource>();
            // The clip name is empty when there is no clip. "low-pass on" appears only for an
            // enabled AudioLowPassFilter.
            if (audio != null)
                line += ", audio " + audio.clip?.name + " volume " + audio.volume.ToString("F2", CultureInfo.InvariantCulture)
                    + (audio.isPlaying ? " playing" : " stopped") + (t.GetComponent<AudioLowPassFilter>()?.enabled == true ? ", low-pass on" : "");
            Console.WriteLine(line);
        }
    }
}
