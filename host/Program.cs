// The start: does the engine's part. It creates the framework (or the scene named on the
// command line, as the editor's Play button would), runs frames and reads a person's commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZendaRa;

public static class Program
{
    static int successFrame = -1;

    public static void Main(string[] args)
    {
        Engine.Reset();
        if (args.Length > 0)
        {
            SceneManager.LoadScene(args[0]);
        }
        else
        {
            // SMSceneManager builds its tables in Start, one frame after the framework adds it.
            ZendaRaFramework framework = ZendaRaFramework.Create("Prefab/Framework");
            framework.loadEvent += e => { if (e == LoadEvenetType.SUCCESS) successFrame = Time.frameCount; };
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] parts = line.Trim().Split(' ', 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "wait": for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameStep); i > 0; i--) Step(); break;
                case "click": Click(arg); break;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg)); Step(); break;
                case "mouse": Mouse(arg.Split(' ')); break;
                case "screen": foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Print(root.transform, 0); break;
                case "quit": return;
                case "": break;
                default: Console.WriteLine("unknown command: " + parts[0]); break;
            }
        }
    }

    static void Click(string path)
    {
        GameObject target = GameObject.Find(path);
        if (target == null) { Console.WriteLine("no active object at " + path); return; }
        Button button = target.GetComponent<Button>();
        // As in Unity, a disabled Button takes no clicks.
        if (button != null && button.enabled) button.onClick.Invoke();
        foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData(null));
        foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData(null));
        Step();
    }

    // "mouse X Y 1|0": the pointer at screen point (X, Y), pressed or released, for one frame.
    static void Mouse(string[] m)
    {
        Input.SetMouse(new Vector3(float.Parse(m[0], CultureInfo.InvariantCulture), float.Parse(m[1], CultureInfo.InvariantCulture), 0), m[2] == "1");
        Step();
    }

    static void Step()
    {
        Engine.Step();
        if (successFrame >= 0 && Time.frameCount > successFrame)
        {
            successFrame = -1;
            SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
        }
    }

    static void Print(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        Text text = t.GetComponent<Text>();
        Console.WriteLine(new string(' ', depth * 2) + t.name + (text != null ? ": \"" + text.text + "\"" : ""));
        foreach (Transform child in t) Print(child, depth + 1);
    }
}
