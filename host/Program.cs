// The start: does the engine's part for the game. It makes the scene's objects in code, runs one
// second of frames (60 a second), then reads typed commands, printing "> " before each:
//   click NAME | key W|S [D] | swipe up|down [FINGERS] | drag NAME DX | wait SECONDS | screen
//   pause | resume | quit
// PLAYER_PREFS names the file that keeps PlayerPrefs between starts.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // An unset PLAYER_PREFS gives null, and Run then leaves PlayerPrefs.path as it was.
        Run(Console.In, Console.Out, Environment.GetEnvironmentVariable("PLAYER_PREFS"));
    }

    /// <summary>
    /// Set by pause and cleared by resume. While it is set, wait runs no frames, so game time
    /// stands still, but the other commands still run their one or two frames.
    /// </summary>
    static bool paused;

    /// <summary>Plays the commands read from input; the game's log and the screen go to output.</summary>
    public static void Run(TextReader input, TextWriter output, string prefsFile)
    {
        // The log writer is set before the scene is built, so messages logged while it is built
        // and during the first frames go to the same output as the screen lines.
        Debug.output = output;
        if (prefsFile != null)
            PlayerPrefs.path = prefsFile;
        BuildScene();
        Frames(60);
        output.Write("> ");
        // Each line is trimmed and split on spaces with empty pieces dropped, so extra spaces do
        // no harm. An empty line gives no words and falls to the help text. A line that is only
        // quit ends the loop, just as the end of input does.
        for (string line; (line = input.ReadLine()) != null && line.Trim() != "quit"; output.Write("> "))
            Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries), output);
        // Reached on quit and at end of input alike.
        EngineLoop.Broadcast("OnApplicationQuit");
    }

    static T Make<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject { name = name };
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    /// <summary>The objects that the game finds by name or by static instance, in the engine's order.</summary>
    static void BuildScene()
    {
        new GameObject { name = "Canvas" };
        var world = Make<BgMover>("World");
        new GameObject { name = "GameActor" }.transform.SetParent(world.transform);
        world.bgs = new[] { Make<SpriteRenderer>("bg0", world.transform).transform, Make<SpriteRenderer>("bg1", world.transform).transform };
        world.bgs[1].localPosition = new Vector3(16.5f, 0, 0);
        Make<Camera>("Main Camera").gameObject.AddComponent<QCam>();
        var audio = Make<AudioMgr>("AudioMgr");
        audio.musicPlayer = Make<AudioSource>("music", audio.transform);
        audio.soundPlayer = Make<AudioSource>("sound", audio.transform);
        // Every public AudioClip field of AudioMgr gets a clip named after the field with Clip
        // removed, so a field named winClip would hold a clip named win.
        foreach (var clip in typeof(AudioMgr).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(audio, new AudioClip { name = clip.Name.Replace("Clip", "") });
        Make<LORVOTEC>("LORVOTEC");
        Make<TJFacebookAD>("TJFacebookAD");
        Make<TJAppsFlyer>("TJAppsFlyer");
        Make<UmengManager>("UmengManager");
        Make<PanelView>("Root").gameObject.AddComponent<QRoot>();
        Make<GiftManager>("GiftManager");
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.Frame();
    }

    static void Command(string[] words, TextWriter output)
    {
        switch (words.FirstOrDefault())
        {
            case "click":
                // Only active buttons under Canvas are searched, and when several share the name,
                // the last one found is clicked. With no such button, the name goes to GUI.clicked
                // instead.
                var button = GameObject.Find("Canvas").GetComponentsInChildren<Button>(false).LastOrDefault(b => b.name == words[1]);
                if (button != null)
                    EngineLoop.Guard(button.onClick.Invoke);
                else
                    GUI.clicked = words[1];
                Frames(1);
                break;
            case "key":
                // Each word after key names a KeyCode, so key W D holds W and D down for exactly
                // one frame, since Frame clears the input at its end.
                Input.Set(words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray(), new Touch[0]);
                Frames(1);
                break;
            case "swipe":
                // A swipe takes two frames: every finger begins, then every finger moves by 50. So
                // swipe down 2 gives two touches with delta (0, -50); any word other than up
                // counts as down.
                int fingers = words.Length > 2 ? int.Parse(words[2]) : 1;
                var delta = new Vector2(0, words[1] == "up" ? 50 : -50);
                Input.Set(new KeyCode[0], Enumerable.Repeat(new Touch { phase = TouchPhase.Began }, fingers).ToArray());
                Frames(1);
                Input.Set(new KeyCode[0], Enumerable.Repeat(new Touch { phase = TouchPhase.Moved, deltaPosition = delta }, fingers).ToArray());
                Frames(1);
                break;
            case "drag":
                // OnDrag is called directly with a horizontal delta only, so drag NAME -12.5
                // passes (-12.5, 0). DX is read with the invariant culture.
                var handler = GameObject.Find(words[1]).GetComponent<IDragHandler>();
                EngineLoop.Guard(() => handler.OnDrag(new PointerEventData { delta = new Vector2(float.Parse(words[2], CultureInfo.InvariantCulture), 0) }));
                Frames(1);
                break;
            case "wait":
                if (!paused)
                    Frames((int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60));
                break;
            case "screen":
                foreach (string root in new[] { "Canvas", "World" })
                    Screen(GameObject.Find(root).transform, root, output);
                break;
            case "pause":
                paused = true;
                // Pause sends focus loss before pause; resume sends the two back in the reverse
                // order.
                EngineLoop.Broadcast("OnApplicationFocus", false);
                EngineLoop.Broadcast("OnApplicationPause", true);
                break;
            case "resume":
                paused = false;
                EngineLoop.Broadcast("OnApplicationPause", false);
                EngineLoop.Broadcast("OnApplicationFocus", true);
                break;
            default:
                output.WriteLine("commands: click NAME, key W|S [D], swipe up|down [FINGERS], drag NAME DX, wait SECONDS, screen, pause, resume, quit");
                break;
        }
    }

    /// <summary>Each active object that shows a text, an image, a sprite or a button.</summary>
    static void Screen(Transform t, string path, TextWriter output)
    {
        // An object gets a line when it has a Text, Image, SpriteRenderer or Button. Its world
        // position is shown with at most two decimals, so 2.50 prints as 2.5. The Image's sprite
        // wins over the SpriteRenderer's, and fill appears only for an Image.
        var text = t.GetComponent<Text>();
        var image = t.GetComponent<Image>();
        var sprite = t.GetComponent<SpriteRenderer>();
        if (text != null || image != null || sprite != null || t.GetComponent<Button>() != null)
            output.WriteLine(FormattableString.Invariant($"{path} ({t.position.x:0.##}, {t.position.y:0.##})")
                + (text != null ? " text=" + text.text : "")
                + ((image?.sprite ?? sprite?.sprite) != null ? " sprite=" + (image?.sprite ?? sprite.sprite).name : "")
                + (image != null ? FormattableString.Invariant($" fill={image.fillAmount:0.##}") : ""));
        // Only children active on their own are visited, so an inactive subtree is left out whole;
        // the root passed in is printed without that check.
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf)
                Screen(t.GetChild(i), path + "/" + t.GetChild(i).name, output);
    }
}
