// The host's part, which the Unity player does for a real game: it loads scene 0, runs frames of
// 1/30 s and turns typed commands into the clicks and trigger contacts that the engine's UI and
// physics would deliver. No game rule is here; they are all in src/.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>A button as the scene holds it: a click calls what its OnClick is wired to.</summary>
public class Button : Component
{
    public Action onClick;
}

public static class Host
{
    public static string Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Run(1);
        return Screen();
    }

    /// <summary>Carries out one command, lets one second of game time pass and returns the screen.</summary>
    public static string Do(string command)
    {
        var words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.FirstOrDefault(), name = words.Length > 1 ? words[1] : "";
        if (verb == "click")
        {
            var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
            if (button == null) return "No visible button " + name;
            try { button.onClick?.Invoke(); }
            catch (Exception e) { Debug.LogError(e); }
        }
        else if (verb == "enter" || verb == "exit")
        {
            var trigger = GameObject.Find(name)?.GetComponent<Collider>();
            var bus = Object.FindObjectOfType<CarSpeedScript>()?.GetComponent<Collider>();
            if (trigger == null || bus == null) return "No visible trigger " + name;
            Engine.Trigger(trigger.gameObject, verb == "enter" ? "OnTriggerEnter" : "OnTriggerExit", bus);
        }
        else if (verb == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Run(seconds);
        else return "Commands: click NAME, enter NAME, exit NAME, wait SECONDS, quit";
        Run(1);
        return Screen();
    }

    static void Run(float seconds)
    {
        for (int frames = (int)Math.Round(seconds * 30); frames > 0; frames--) Engine.Frame(1f / 30);
    }

    /// <summary>Each visible text and bar, then the visible buttons.</summary>
    public static string Screen() => string.Join(Environment.NewLine,
        Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + ": " + t.text)
            .Concat(Object.FindObjectsOfType<Image>().Select(i => i.gameObject.name + ": " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture)))
            .Append("Buttons: " + string.Join(" ", Object.FindObjectsOfType<Button>().Select(b => b.gameObject.name))));

    static void Main()
    {
        Console.WriteLine(Start());
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
            if (line.Trim() != "") Console.WriteLine(Environment.NewLine + Do(line));
    }
}
