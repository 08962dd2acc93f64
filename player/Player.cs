using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The running program: the build list, the frame loop in real time and the typed commands.
/// </summary>
public class Player
{
    public class Options
    {
        public string Server = "http://localhost:3000", User = "", Password = "";
        public bool Print;
    }

    readonly Stopwatch clock = Stopwatch.StartNew();
    double lastFrame;
    public bool Quit => Engine.QuitRequested;

    public Player(Options options)
    {
        Engine.Reset();
        Scenes.Options = options;
        Scenes.FirstLogin = true;
        SceneManager.Register("Loading", Scenes.Loading);
        SceneManager.Register("Login", Scenes.Login);
        SceneManager.Register("Home", Scenes.Home);
        SceneManager.Register("ABC", Scenes.ABC);
        SceneManager.LoadScene(0);
        Frame();
    }

    /// <summary>One frame, timed by the real time since the last one.</summary>
    public void Frame()
    {
        double now = clock.Elapsed.TotalSeconds;
        Engine.Frame((float)(now - lastFrame));
        lastFrame = now;
    }

    /// <summary>Runs frames at about 30 a second for the given time.</summary>
    public void Wait(float seconds)
    {
        double end = clock.Elapsed.TotalSeconds + seconds;
        do
        {
            Thread.Sleep(33);
            Frame();
        } while (clock.Elapsed.TotalSeconds < end && !Quit);
    }

    public void Stop() => Engine.Reset();

    /// <summary>The object of that name in the loaded scenes: a visible one first, else an active one.</summary>
    public static GameObject Find(string name)
    {
        var found = Engine.All().Where(g => g.name == name && g.activeInHierarchy).ToList();
        return found.FirstOrDefault(Visible) ?? found.FirstOrDefault();
    }

    static bool Visible(GameObject go)
    {
        for (var t = go.transform; t != null; t = t.parent)
            if (t.localScale.x <= 0 || !t.gameObject.activeSelf) return false;
        return true;
    }

    static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

    /// <summary>Every visible text and field, toggles with their state and buttons that can't be pressed.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (var go in Engine.All().Where(g => g.activeInHierarchy && Visible(g)))
        {
            var text = go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>()?.text;
            if (!string.IsNullOrEmpty(text)) sb.AppendLine($"{Path(go)} = \"{text}\"");
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null) sb.AppendLine($"{Path(go)} [{(toggle.isOn ? "x" : " ")}]{(toggle.interactable ? "" : " (locked)")}");
            var button = go.GetComponent<Button>();
            if (button != null && !button.interactable) sb.AppendLine($"{Path(go)} (disabled)");
        }
        return sb.ToString().TrimEnd();
    }

    public string Command(string line)
    {
        var parts = line.Trim().Split(' ', 3);
        string verb = parts[0], name = parts.Length > 1 ? parts[1] : "";
        if (verb == "" || verb.StartsWith("#")) return "";
        switch (verb)
        {
            case "show": return Show();
            case "quit": Application.Quit(); return "";
            case "wait": Wait(float.Parse(name)); return "";
            case "key": Input.QueueKey(Enum.Parse<KeyCode>(name)); Frame(); return "";
            case "login": Scenes.Login(name, parts.Length > 2 ? parts[2] : ""); return "";
        }
        var go = Find(name);
        if (go == null) return "no object " + name;
        switch (verb)
        {
            case "click":
            case "rclick":
                Input.QueueMouse(verb == "click" ? 0 : 1, go.transform.position);
                Frame();
                return "";
            case "press":
                var button = go.GetComponent<Button>();
                if (button == null || !button.interactable) return name + " can't be pressed";
                button.onClick.Invoke();
                return "";
            case "toggle":
                var toggle = go.GetComponent<Toggle>();
                if (toggle == null || !toggle.interactable) return name + " can't be toggled";
                toggle.isOn = !toggle.isOn;
                return "";
            case "type":
                var field = go.GetComponent<InputField>();
                if (field == null) return name + " is no field";
                // Typed as keystrokes, one character a frame.
                field.text = "";
                foreach (char c in parts.Length > 2 ? parts[2] : "")
                {
                    field.text += c;
                    Frame();
                }
                return "";
            case "hover":
                go.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
                return "";
            case "leave":
                go.GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
                return "";
        }
        return "unknown command " + verb;
    }
}
