/*
 * Builds the scene once, then reads commands from standard input until it closes, running each
 * command as Run dispatches it. Each accepted command prints a Status line describing the game,
 * and any other prints "cannot do: " followed by the original text. Status reads the StateMachine
 * singleton, the game camera and the tagged objects.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player: loads the scene, then plays the commands typed on standard input, one a line
/// (next, hover NAME, leave NAME, click X Y, wait S), and prints one status line after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Must come first, because Run and Status find their objects in the scene and read
        // StateMachine.instance.
        Scene.Load();
        string line;
        // An empty line splits into no words, so Run refuses it.
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? Status() : "cannot do: " + line);
    }

    static bool Run(string[] words)
    {
        float x = 0, y = 0;
        // The invariant culture makes "0.5" parse the same on every machine, while "0,5" fails.
        bool Number(int i, out float value) => float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        // Find only sees active objects, so an edge of a hidden screen cannot be hovered.
        var panel = words.Length == 2 ? GameObject.Find(words[1]) : null;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "next" when words.Length == 1:
                Scene.Next();
                return true;
            // The handler is called directly and no frame runs, so any turning happens in later
            // frames, such as during a wait.
            case "hover" when panel?.GetComponent<IPointerEnterHandler>() != null:
                panel.GetComponent<IPointerEnterHandler>().OnPointerEnter(new PointerEventData());
                return true;
            case "leave" when panel?.GetComponent<IPointerExitHandler>() != null:
                panel.GetComponent<IPointerExitHandler>().OnPointerExit(new PointerEventData());
                return true;
            // The click is seen only by the one frame that Step runs right after it.
            case "click" when words.Length == 3 && Number(1, out x) && Number(2, out y):
                Input.Click(x, y);
                Engine.Step();
                return true;
            // "wait 0.5" runs 0.5 / 0.02 = 25 frames.
            case "wait" when words.Length == 2 && Number(1, out x):
                Engine.Wait(x);
                return true;
        }
        return false;
    }

    static string Status()
    {
        var machine = StateMachine.instance;
        var camera = machine.GameCamera.GetComponent<StateGame>().cameraGame.transform;
        var sprite = machine.GameCamera.GetComponent<LifePointRender>().healthImage.sprite;
        // An image with no sprite yet prints an empty name.
        var status = FormattableString.Invariant($"{machine.state} time {machine.timeInGame:F2} lives {machine.nbHealth} {sprite?.name} camera {camera.position} {camera.rotation}");
        foreach (var tag in new[] { "Cat", "Pigeon", "Bullet", "Nuts" })
            foreach (var o in GameObject.FindGameObjectsWithTag(tag)) status += " " + tag + " " + o.transform.position;
        if (machine.state == State.WIN || machine.state == State.LOSE)
            status += " " + (machine.state == State.WIN ? machine.WinCamera : machine.LoseCamera).GetComponent<Text>().text;
        return status;
    }
}
