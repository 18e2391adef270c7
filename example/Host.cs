// The host's part of the start: what a player's click, press, key and wait do, and the screen
// printed by show.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Splits the line on spaces, skipping repeated ones, so a blank line does nothing. Each
    /// command needs its arguments: press takes screen x and y, key takes a key name, wait takes
    /// seconds, and click takes one Type.Method word.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "click": Click(words[1]); break;
            // Press and release each run one frame, so the button's change reaches that frame's
            // mouse step before Engine clears the flags. Release keeps the last pointer position.
            case "press": Input.SetMouse(Number(words[1]), Number(words[2]), true); Engine.Frame(); break;
            case "release": Input.SetMouse(Input.mousePosition.x, Input.mousePosition.y, false); Engine.Frame(); break;
            // The word must match a KeyCode member name exactly, because Enum.Parse is called
            // without ignoring case.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1])); Engine.Frame(); break;
            case "wait": Engine.Run(Number(words[1])); break;
            case "show": Console.Write(Show()); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    /// <summary>
    /// The invariant culture makes "1.5" read the same whatever the machine's locale is.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    // What a UI button does: calls the public method on the active object holding the script, and
    // prints what it returns, if anything.
    static void Click(string target)
    {
        // The type is looked up by full name in the assembly that holds UI_Home, and the method is
        // called with no arguments.
        string[] parts = target.Split('.');
        Type type = typeof(UI_Home).Assembly.GetType(parts[0]);
        // FindObjectOfType is generic, so reflection closes it over the runtime type and invokes
        // it as a static call with no arguments.
        var script = typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null);
        if (script == null) { Console.WriteLine("nothing active holds " + parts[0]); return; }
        object answer = type.GetMethod(parts[1]).Invoke(script, null);
        if (answer != null) Console.WriteLine(answer);
        // The frame after the call lets what the method set off take effect before the next
        // command, such as a load it asked for.
        Engine.Frame();
    }

    /// <summary>
    /// Writes one line for each active object in Engine's list: its path from the root, then the
    /// values of the components it carries.
    /// </summary>
    public static string Show()
    {
        var screen = new System.Text.StringBuilder();
        foreach (var go in Engine.Objects)
        {
            if (!go.activeInHierarchy) continue;
            string path = go.name;
            for (var t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
            screen.Append(path);
            if (go.GetComponent<Text>() is Text text) screen.Append($"  text=\"{text.text}\"");
            if (go.GetComponent<Image>() is Image image) screen.Append($"  fill={image.fillAmount:0.00}");
            if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            {
                // Position is printed as world x and y only. Scale appears only when x or y is not
                // 1, colour only when red or green is not 1, and hidden only when the renderer is
                // disabled.
                screen.Append($"  sprite={sprite.sprite?.name} at {(Vector2)go.transform.position}");
                Vector3 scale = go.transform.localScale;
                if (scale.x != 1 || scale.y != 1) screen.Append($" scale={(Vector2)scale}");
                if (sprite.color.g != 1 || sprite.color.r != 1) screen.Append($" color={sprite.color}");
                if (!sprite.enabled) screen.Append(" hidden");
            }
            if (go.GetComponent<Alive>() is Alive alive) screen.Append($"  health={alive.health}");
            // The pattern fails both when there is no Animator and when lastTrigger is null, so
            // nothing is printed in either case.
            if (go.GetComponent<Animator>()?.lastTrigger is string trigger) screen.Append($"  trigger={trigger}");
            screen.AppendLine();
        }
        return screen.ToString();
    }
}
