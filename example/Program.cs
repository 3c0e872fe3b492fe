// The start: the host's part. It builds the scenes (Scenes.cs), loads MainMenu and turns each typed line
// into a player's click, key, pointer or contact, followed by a frame; it prints what a player sees and hears.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Maps each typed contact word to the message Host.Contact sends; "hit Ball Block", for
    /// example, sends OnCollisionEnter2D to both objects.
    /// </summary>
    static readonly Dictionary<string, string> Contacts = new Dictionary<string, string>
    {
        ["enter"] = "OnTriggerEnter2D", ["stay"] = "OnTriggerStay2D", ["exit"] = "OnTriggerExit2D", ["hit"] = "OnCollisionEnter2D",
    };
    /// <summary>
    /// Name of the scene last printed; it starts null, so the first scene that loads is printed,
    /// and after that a name is printed only when the scene changes.
    /// </summary>
    static string shownScene;

    public static void Main()
    {
        // LoadScene only queues the load, so MainMenu is built by the Frame that Start ends with.
        Start();
        string line;
        // Input stops at end of input or once Application.Quit has set Host.Quit.
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Frame();
    }

    /// <summary>One typed line: its command, then a frame; a wrong line is answered and skipped.</summary>
    public static void Run(string line)
    {
        // Words split on whitespace, but quoted text stays one word with its quotes dropped: enter
        // "Teleport In" Ball gives the three words enter, Teleport In and Ball.
        string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        if (words.Length == 0) return;
        // Do gives null on success or a message; a rejected line runs no frame.
        string error = Do(words);
        if (error != null)
        {
            Console.WriteLine("? " + error);
            return;
        }
        Frame();
    }

    static string Do(string[] words)
    {
        string command = words[0];
        // Every word after the command becomes a number, or NaN when it is not one, so "press 1 x"
        // fails the point check below.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        bool point = numbers.Length == 2 && !numbers.Any(float.IsNaN);
        switch (command)
        {
            case "click" when words.Length == 2:
                Button button = Find(words[1])?.GetComponent<Button>();
                if (button == null) return $"no button {words[1]} on screen";
                if (button.interactable) button.onClick();
                return null;
            // Enum.TryParse also takes numeric text, so "key 1" parses as the enum member with
            // value 1; None is refused because Input uses it for no key.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key) && key != KeyCode.None:
                Host.Key(key);
                return null;
            case "press" when point:
                Host.Press(new Vector3(numbers[0], numbers[1], 0));
                return null;
            case "release" when point:
                Host.Release(new Vector3(numbers[0], numbers[1], 0));
                return null;
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                // This loop runs one frame fewer than the rounded count because Run adds the last
                // one: "wait 0.1" gives 0.1 / 0.02 = 5, so frames 1 to 4 run here and Run's Frame
                // is the fifth; "wait 0" still runs one frame.
                for (int frame = 1; frame < Math.Round(numbers[0] / Host.FrameTime); frame++)
                {
                    Frame();
                }
                return null;
            case "show" when words.Length == 1:
                foreach (GameObject shown in Host.Active)
                {
                    Console.WriteLine("  " + Describe(shown));
                }
                return null;
            // This case catches every other command with exactly two names, but matches only the
            // words in Contacts.
            case string contact when words.Length == 3 && Contacts.ContainsKey(contact):
                // Find sees only active objects, so a hidden object is reported as missing.
                GameObject a = Find(words[1]), b = Find(words[2]);
                if (a == null || b == null) return $"no object {(a == null ? words[1] : words[2])} in the scene";
                // The line still counts as done and a frame runs even when no message was sent.
                if (!Host.Contact(Contacts[contact], a, b)) Console.WriteLine("(no contact: a collider is off)");
                return null;
        }
        return "unknown command: " + string.Join(" ", words)
            + " (click BUTTON, key Escape|Delete, press X Y, release X Y, enter|stay|exit|hit A B, wait SECONDS, show)";
    }

    /// <summary>An active object by name, or the clone of a prefab of that name.</summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");

    static void Frame()
    {
        // A queued scene load happens at the end of Host.Frame, so a change is printed in the same
        // frame.
        Host.Frame();
        if (SceneManager.GetActiveScene().name != shownScene)
        {
            shownScene = SceneManager.GetActiveScene().name;
            Console.WriteLine($"[scene] {shownScene}");
        }
    }

    static string Describe(GameObject o)
    {
        // Name and 2D position come first; the parts after them are added only where the object
        // differs from the default or has that component.
        var parts = new List<string> { o.name, ((Vector2)o.transform.position).ToString() };
        if (o.transform.localScale.x != 1) parts.Add($"scale {o.transform.localScale.x:F2}");
        // The angle is reduced modulo 360 and rounded, so 450 shows as "angle 90".
        if (o.transform.localEulerAngles.z != 0) parts.Add($"angle {o.transform.localEulerAngles.z % 360:F0}");
        if (o.tag != "Untagged") parts.Add("tag " + o.tag);
        if (o.GetComponent<Text>() is Text text) parts.Add($"text \"{text.text}\"");
        if (o.GetComponent<Button>() is Button button) parts.Add(button.interactable ? "button" : "button locked");
        if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) parts.Add(sprite.enabled ? $"shown, alpha {sprite.color.w:F1}" : "hidden");
        if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body) parts.Add($"velocity {body.velocity}" + (body.drag > 0 ? " damped" : ""));
        if (o.GetComponent<Collider2D>() is Collider2D collider && !collider.enabled) parts.Add("collider off");
        if (o.GetComponent<Animator>() is Animator animator && animator.GetBool("Bounce")) parts.Add("bouncing");
        // Only sources set to play on awake report their state; other sources stay out of the
        // line.
        if (o.GetComponent<AudioSource>() is AudioSource music && music.playOnAwake) parts.Add(music.isPlaying ? "playing" : "stopped");
        return string.Join(", ", parts);
    }
}
