// The start: does the engine's part on the stand-in in stubs/. It registers the scene builders,
// runs the frame loop, turns typed commands into a player's input and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Live2D.Cubism.Framework.LookAt;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    /// <summary>
    /// Printed once at start and again after any line that no case accepts; a bar inside a command,
    /// as in card 1|2|3, lists its choices.
    /// </summary>
    const string Commands = "commands: start | keys H V | touch X Y | drag X Y | release | run N | card 1|2|3 | pause | resume | restart | quit";
    /// <summary>
    /// Maps the word after --mobile to the joystick class that Begin stores in Scenes.joystickType;
    /// a word not listed here makes Begin return the usage text.
    /// </summary>
    static readonly Dictionary<string, Type> joysticks = new Dictionary<string, Type>
    {
        ["fixed"] = typeof(FixedJoystick), ["floating"] = typeof(FloatingJoystick),
        ["dynamic"] = typeof(DynamicJoystick), ["variable"] = typeof(VariableJoystick),
    };

    public static int Main(string[] args)
    {
        // A non-null result is the usage text: it goes to standard error and the process exits
        // with 2 before reading any command.
        var error = Begin(args);
        if (error != null)
        {
            Console.Error.WriteLine(error);
            return 2;
        }
        Console.WriteLine(Commands);
        Console.Write(Status());
        // Each line's output is printed as soon as it is produced; the loop ends when Engine.quit
        // is set or when standard input reaches its end, and both exit with 0.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Console.Write(Do(line));
        return 0;
    }

    /// <summary>Reads the options, registers the scenes and loads the first; returns an error, or null.</summary>
    public static string Begin(params string[] args)
    {
        // Both options are reset first, so each call of Begin starts from the keyboard setup
        // rather than from a previous call's options.
        Scenes.mobile = false;
        Scenes.joystickType = typeof(FixedJoystick);
        int first = 0;
        for (int i = 0; i < args.Length; i++)
        {
            // --joystick-demo picks scene 2 instead of the menu. --mobile consumes the next
            // argument through ++i, so --mobile floating selects FloatingJoystick. A bare
            // --mobile, an unknown name or any other word falls to the usage text.
            if (args[i] == "--joystick-demo") first = 2;
            else if (args[i] == "--mobile" && i + 1 < args.Length && joysticks.TryGetValue(args[++i], out var type))
            {
                Scenes.mobile = true;
                Scenes.joystickType = type;
            }
            else return "usage: dotnet run --project play -- [--mobile fixed|floating|dynamic|variable] [--joystick-demo]";
        }
        // Reset comes before Load, so the clock, Engine.quit and the axes left by an earlier run
        // are cleared before the new scene wakes.
        Engine.Reset();
        Scenes.Register();
        Engine.Load(first);
        // The first frame runs the new scene's Starts before any input reaches it.
        Engine.Frame();
        return null;
    }

    /// <summary>Carries out one command line and returns what it printed.</summary>
    public static string Do(string line)
    {
        // Empty entries are dropped, so extra spaces are harmless; a blank line returns an empty
        // string and prints no status.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        var output = new StringBuilder();
        float a = 0, b = 0;
        // Numbers(count) holds only when exactly count numbers follow the command word. They are
        // parsed with the invariant culture, so a dot is the decimal point, and written into a and
        // b; b stays 0 when count is 1. Example: keys 0.5 -3 gives a 0.5 and b -3, and the clamp
        // then turns b into -1.
        bool Numbers(int count) => w.Length == count + 1 &&
            float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out a) &&
            (count < 2 || float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out b));
        // stick uses the engine's equality, so a joystick left over from an unloaded scene counts
        // as absent, because a destroyed object compares equal to null.
        bool game = Engine.scene == 1, stick = Scenes.joystick != null;
        // The cards can be clicked only while they are on screen, from SelectCard until CloseCard.
        bool cards = game && Scenes.ui.selectUI.state == "appear";
        // A case whose when-clause fails, such as touch without a joystick or keys with only one
        // number, falls to default and is reported as not a command here.
        switch (w[0])
        {
            case "start" when Engine.scene == 0:
                Scenes.menu.StartGame();
                break;
            case "keys" when Numbers(2):
                Input.axes["Horizontal"] = Math.Clamp(a, -1, 1);
                Input.axes["Vertical"] = Math.Clamp(b, -1, 1);
                break;
            case "touch" when stick && Numbers(2):
                Scenes.joystick.OnPointerDown(new PointerEventData { position = new Vector2(a, b) });
                break;
            case "drag" when stick && Numbers(2):
                Scenes.joystick.OnDrag(new PointerEventData { position = new Vector2(a, b) });
                break;
            case "release" when stick:
                Scenes.joystick.OnPointerUp(new PointerEventData());
                break;
            // run N runs round(N × 50) frames of 0.02 s and prints the status after every 50th
            // frame, once per second of clock. Example: run 2.5 gives 125 frames and two lines,
            // while run 0.01 rounds to 0 frames and prints nothing. Only those lines are returned,
            // not a final status.
            case "run" when Numbers(1) && a >= 0:
                for (int frame = 1; frame <= Math.Round(a * 50) && !Engine.quit; frame++)
                {
                    Engine.Frame();
                    if (frame % 50 == 0) output.Append(Status());
                }
                return output.ToString();
            // Each card command needs exactly one more word, and only 1, 2 or 3 match.
            case "card" when cards && w.Length == 2 && w[1] == "1":
                Scenes.select.Button1();
                break;
            case "card" when cards && w.Length == 2 && w[1] == "2":
                Scenes.select.Button2();
                break;
            case "card" when cards && w.Length == 2 && w[1] == "3":
                Scenes.select.Button3();
                break;
            case "pause" when game:
                GameManager.gameManager.PauseGame();
                break;
            case "resume" when game:
                GameManager.gameManager.StartGame();
                break;
            case "restart" when game:
                GameManager.gameManager.GameReStart();
                break;
            // quit answers bye in every scene; whether the loop in Main then stops depends on
            // Engine.quit, which this method does not set itself.
            case "quit":
                if (game) GameManager.gameManager.GameQuit();
                else Application.Quit();
                return "bye\n";
            default:
                return $"not a command here: {line}\n{Commands}\n";
        }
        // A scene loads at the end of the frame, and its Starts run in the next one.
        if (w[0] == "start" || w[0] == "restart") Engine.Run(0.04f);
        return Status();
    }

    /// <summary>One line of what the screen shows, with the cards and the dead panel when they are open.</summary>
    public static string Status()
    {
        var s = new StringBuilder();
        // Scene 0 is the menu, 2 the joystick demo and anything else the game, matching the
        // indices in Scenes.Register.
        if (Engine.scene == 0)
        {
            // The look target is read through its ICubismLookTarget interface, and its position is
            // shown only while IsActive is true.
            ICubismLookTarget target = Scenes.look;
            s.Append("menu: Start button");
            if (target.IsActive()) s.Append(" | look target ").Append(target.GetPosition());
        }
        else if (Engine.scene == 2) s.Append($"demo: {Stick()} | body {Scenes.body.transform.position}");
        else
        {
            var ui = Scenes.ui;
            var p = Scenes.player;
            // Sounds played since the last status, grouped in order of first play, with a count
            // for names heard more than once: gun, hit, gun becomes gun×2 hit.
            var played = Scenes.audio.played.GroupBy(n => n).Select(g => g.Count() > 1 ? $"{g.Key}×{g.Count()}" : g.Key);
            s.Append($"{ui.timeText.text} {ui.text.text} exp {ui.slider.value:0.00} hp {ui.bloodSlider.value:0.00}");
            s.Append($" | at {(Vector2)p.transform.position} facing {(p.isRight ? "right" : "left")} {Scenes.skeleton.AnimationState.GetCurrent(0)?.Animation.Name}");
            s.Append($" | monsters {UnityEngine.Object.FindObjectsOfType<Monster>().Length} | ");
            s.Append(string.Join(", ", Scenes.select.playSkillMsgs.Select(m => $"{m.name} {m.playSkill.currentLevel}")));
            s.Append($" | sounds {(played.Any() ? string.Join(" ", played) : "-")}");
            if (Scenes.mobile) s.Append($" | {Stick()}");
            // Clearing after reading makes each status report only the sounds since the one before
            // it, so during run each line covers one second.
            Scenes.audio.played.Clear();
            // The cards are listed only while the card animator is in appear and SelectUI allows
            // choosing; they are numbered from 1, as the card command expects.
            if (ui.selectUI.state == "appear" && Scenes.select.canSelect)
                s.Append("\n  cards: ").Append(string.Join(" | ", Scenes.select.cards.Select((c, i) => $"{i + 1} {c.text.text}")));
            if (ui.deadText.gameObject.activeInHierarchy) s.Append("\n  panel: ").Append(ui.deadText.text);
        }
        return s.Append('\n').ToString();
    }

    /// <summary>
    /// Called only when Scenes.joystick is set: in the demo scene, or in the game with --mobile.
    /// </summary>
    static string Stick()
    {
        var background = Scenes.joystick.background;
        return $"stick {Scenes.joystick.Direction} base {(background.gameObject.activeSelf ? "shown" : "hidden")} at {background.anchoredPosition}";
    }
}
