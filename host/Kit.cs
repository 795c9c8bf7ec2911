// The engine's part of a scene file: makes the objects a Unity scene holds and points the scripts' fields at them.
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Kit
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static TextMeshProUGUI Text(string name, Transform parent = null, string text = "")
    {
        TextMeshProUGUI t = Add<TextMeshProUGUI>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent = null)
    {
        return Add<Image>(name, parent);
    }

    public static Button Button(string name, Transform parent = null, UnityAction onClick = null)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public static TMP_InputField Input(string name, Transform parent = null, UnityAction<string> onChange = null)
    {
        TMP_InputField f = Add<TMP_InputField>(name, parent);
        if (onChange != null) f.onValueChanged.AddListener(onChange);
        return f;
    }

    public static TMP_Dropdown Dropdown(string name, Transform parent = null)
    {
        TMP_Dropdown d = Add<TMP_Dropdown>(name, parent);
        d.captionText = Text(name + "Label", d.transform);
        return d;
    }

    public static Sprite Sprite(string name)
    {
        Sprite s = new Sprite();
        s.name = name;
        return s;
    }

    public static Sprite[] Sprites(string name, int count)
    {
        Sprite[] s = new Sprite[count];
        for (int i = 0; i < count; i++) s[i] = Sprite(name + i);
        return s;
    }

    public static T[] Many<T>(int count, Func<int, T> make)
    {
        T[] all = new T[count];
        for (int i = 0; i < count; i++) all[i] = make(i);
        return all;
    }

    // Hands the Button named after a field, or a new one, the script's method for it.
    public static Button On(MonoBehaviour script, string buttonName, string method, Transform parent = null)
    {
        MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
        if (m == null) throw new ArgumentException(script.GetType().Name + " has no " + method + "()");
        FieldInfo f = script.GetType().GetField(buttonName);
        Button b = f != null && f.FieldType == typeof(Button) ? (Button)f.GetValue(script) : null;
        if (b == null)
        {
            b = Button(buttonName, parent ?? script.transform);
            if (f != null && f.FieldType == typeof(Button)) f.SetValue(script, b);
        }
        b.onClick.AddListener(() => m.Invoke(script, null));
        return b;
    }

    // A game's ticket scanner (an info script): the scan input, which hands each change on to the game, and the inactive
    // pop-up with the win and status images and the scan text.
    public static TMP_InputField Scanner(MonoBehaviour info, Transform root, UnityAction<string> scanAuto)
    {
        TMP_InputField scan = Input("scanNum", root, scanAuto);
        GameObject anim = Obj("scanResult", root, false);
        GameObject ticketInfoText = Obj("ticketInfoText", anim.transform, false);
        Type t = info.GetType();
        t.GetField("scanNum").SetValue(info, scan);
        t.GetField("anim").SetValue(info, anim);
        t.GetField("winImage").SetValue(info, Image("winImage", anim.transform));
        t.GetField("textIm").SetValue(info, Image("textIm", anim.transform));
        t.GetField("ticketInfoText").SetValue(info, ticketInfoText);
        t.GetField("scanText").SetValue(info, Text("scanText", ticketInfoText.transform));
        On(info, "gifDone", "gifDone", anim.transform);
        return scan;
    }

    // A game's reprint panel (inactive): its ticket printer's eight rows (each selects itself through pathSelect) and the
    // printer's buttons; the game's Reprint button opens it.
    public static GameObject ReprintPanel(MonoBehaviour game, MonoBehaviour printer, Transform root)
    {
        GameObject panel = Obj("reprintPanel", root, false);
        MethodInfo select = printer.GetType().GetMethod("pathSelect");
        printer.GetType().GetField("reprintObj").SetValue(printer, Many(8, i =>
        {
            rePrintTwelve row = Button("slip" + i, panel.transform, () => select.Invoke(printer, null)).gameObject.AddComponent<rePrintTwelve>();
            row.button = row.GetComponent<Button>();
            row.textName = Text("textName", row.transform);
            return row;
        }));
        foreach (string method in new[] { "ReprintButton", "ViewFile", "closePrint" }) On(printer, method, method, panel.transform);
        On(game, "Reprint", "Reprint", root);
        return panel;
    }

    // Gives every public field of the script that the scene left empty an object of its own, named after the field,
    // as the scene's inspector does; the names listed in inactive start switched off. Arrays left empty get no element.
    public static void Fill(MonoBehaviour script, params string[] inactive)
    {
        Transform parent = script.transform;
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(script) != null) continue;
            Type t = f.FieldType;
            bool off = Array.IndexOf(inactive, f.Name) >= 0;
            object v = null;
            if (t == typeof(GameObject)) v = Obj(f.Name, parent, !off);
            else if (t == typeof(Transform)) v = Obj(f.Name, parent, !off).transform;
            else if (t == typeof(Button)) v = Button(f.Name, parent);
            else if (t == typeof(Sprite)) v = Sprite(f.Name);
            else if (t == typeof(string)) continue;
            else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
            else if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly)
            {
                GameObject go = Obj(f.Name, parent, !off);
                if (t == typeof(Button)) go.AddComponent<Image>();
                v = go.AddComponent(t);
                if (t == typeof(TMP_Dropdown)) ((TMP_Dropdown)v).captionText = Text(f.Name + "Label", go.transform);
            }
            if (v != null) f.SetValue(script, v);
            if (off && v is Component c) c.gameObject.SetActive(false);
        }
    }
}
