// The engine's part of a running player: typed commands become the input events Unity would send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Length in seconds of one engine step; Program.Wait steps in this size and sleeps 20 ms per
    /// step, so a wait of 1 second runs about 50 steps.
    /// </summary>
    public const float Frame = 0.02f;

    // The object named NAME (or PARENT/NAME) that is active in the hierarchy; the newest one when several are.
    public static GameObject Find(string path)
    {
        // The last part is the object's own name and any earlier parts must name its ancestors,
        // nearest first; "reprintPanel/slip3" matches slip3 only under reprintPanel, while a bare
        // name ignores the parents.
        string[] parts = path.Split('/');
        GameObject found = null;
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
            Transform t = go.transform;
            bool match = true;
            // Walks up from the object's parent and compares parts right to left; running out of
            // parents before the parts end is a mismatch.
            for (int i = parts.Length - 2; i >= 0 && match; i--)
            {
                t = t.parent;
                match = t != null && t.name == parts[i];
            }
            // Scanning continues after a match, so the last match in Engine.Objects order wins.
            if (match) found = go;
        }
        // Program catches this and prints the message, so a wrong name ends only that command.
        if (found == null) throw new ArgumentException("no active object named " + path);
        return found;
    }

    public static void Press(string path, bool left = true)
    {
        GameObject go = Find(path);
        // The object is selected before the down handlers run, so they see it as the current
        // selection.
        EventSystem.current.SetSelectedGameObject(go);
        PointerEventData data = new PointerEventData(EventSystem.current);
        data.button = left ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right;
        // Only handlers on the object itself are called, not on its parents or children; a right
        // press reaches the same handlers with button Right.
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
    }

    public static void Release(string path, bool left = true)
    {
        GameObject go = Find(path);
        PointerEventData data = new PointerEventData(EventSystem.current);
        data.button = left ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right;
        foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        // A right release reaches only the pointer-up handlers; Button and Toggle react to the
        // left button alone.
        if (!left) return;
        Button b = go.GetComponent<Button>();
        // onClick is invoked directly; the enabled and interactable test is the same one Show
        // reports as " off". The toggle test checks interactable but not enabled.
        if (b != null && b.enabled && b.interactable) b.onClick.Invoke();
        Toggle t = go.GetComponent<Toggle>();
        if (t != null && t.interactable) t.isOn = !t.isOn;
    }

    public static void Click(string path, bool left = true)
    {
        // Both happen with no engine step between them; "hold" lets frames run between press and
        // release.
        Press(path, left);
        Release(path, left);
    }

    public static void Type(string path, string text)
    {
        GameObject go = Find(path);
        EventSystem.current.SetSelectedGameObject(go);
        // Throws if the object has no TMP_InputField.
        go.GetComponent<TMP_InputField>().text = text;
    }

    public static void Pick(string path, int value)
    {
        // The index is not range-checked here.
        Find(path).GetComponent<TMP_Dropdown>().value = value;
    }

    // What a person sees: the active scene's visible texts, images' sprites, inputs, dropdowns, buttons and toggles.
    public static string Show()
    {
        StringBuilder s = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy) continue;
            TMP_InputField input = go.GetComponent<TMP_InputField>();
            TMP_Dropdown drop = go.GetComponent<TMP_Dropdown>();
            TextMeshProUGUI text = go.GetComponent<TextMeshProUGUI>();
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            Image image = go.GetComponent<Image>();
            // One object can give several lines: a Kit.Button with a sprite prints "name = sprite"
            // and "(name)". Of the input, dropdown and text lines only one is printed, in that
            // order of preference.
            if (image != null && image.sprite != null && image.enabled) s.Append(go.name + " = " + image.sprite.name + "\n");
            if (input != null) s.Append("[" + go.name + "] " + input.text + "\n");
            else if (drop != null) s.Append("<" + go.name + "> " + drop.value + "\n");
            else if (text != null && !string.IsNullOrEmpty(text.text) && text.enabled) s.Append(go.name + ": " + text.text + "\n");
            if (button != null) s.Append("(" + go.name + ")" + (button.interactable && button.enabled ? "" : " off") + "\n");
            if (toggle != null) s.Append("{" + go.name + "} " + (toggle.isOn ? "on" : "off") + "\n");
        }
        return s.ToString();
    }

    // Runs one typed command; wait steps the frames through the given function. Returns false on quit.
    public static bool Run(string line, Action<float> wait)
    {
        // At most three words, so the third keeps its inner spaces: "type logId ab cd" types "ab
        // cd". A missing word throws, and Program prints the message.
        string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            // A click is right-handed only when the third word is exactly "right".
            case "click": Click(w[1], w.Length < 3 || w[2] != "right"); break;
            case "hold":
                Press(w[1]);
                // Seconds are parsed with the invariant culture, so "0.5" reads the same in any
                // locale; a hold always uses the left button.
                wait(float.Parse(w[2], CultureInfo.InvariantCulture));
                Release(w[1]);
                break;
            case "type": Type(w[1], w.Length > 2 ? w[2] : ""); break;
            case "pick": Pick(w[1], int.Parse(w[2])); break;
            // The key name is matched without regard to case, so "key return" and "key Return"
            // give the same KeyCode.
            case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
            case "wait": wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "pause": Engine.SendApplicationPause(true); break;
            case "resume": Engine.SendApplicationPause(false); break;
            case "show": Console.Write(Show()); break;
            case "load": SceneManager.LoadScene(w[1]); break; // a scene no button of the build leads to
            case "quit": return false;
            // Unknown commands print the usage and keep the session running.
            default: Console.WriteLine("commands: click NAME [right], hold NAME SECONDS, type NAME TEXT, pick NAME N, key KEY, wait SECONDS, pause, resume, show, load SCENE, quit"); break;
        }
        return true;
    }
}
