// Does the Unity player's part: builds the MainMenu scene, runs its frames and plays it from typed commands,
// one a line: "<Component or object> <Method> [argument]" (what a button's click does), "wait <seconds>",
// "type <text>" (into the open on-screen keyboard). After each it prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    private const float FRAME_SECONDS = 1f / 30f;

    public static void Main()
    {
        Console.Write(Start());

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.Write(Run(line));
        }
    }

    public static string Start()
    {
        Engine.BuildScene = MainMenuScene.Build;
        SceneManager.LoadScene("MainMenu");
        Engine.Step(FRAME_SECONDS);

        return Screen();
    }

    // Runs the command and the frame after it, and returns the screen
    public static string Run(string line)
    {
        string[] words = line.Split(' ', 3);

        try
        {
            if (words[0] == "wait")
            {
                for (int frame = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FRAME_SECONDS); frame > 1; frame--)
                {
                    Engine.Step(FRAME_SECONDS);
                }
            }
            else if (words[0] == "type")
            {
                TouchScreenKeyboard.lastOpened.text = line.Substring("type ".Length);
                TouchScreenKeyboard.lastOpened.done = true;
            }
            else
            {
                Call(Find(words[0]) ?? throw new ArgumentException("nothing active is called " + words[0]), words[1], words.Skip(2).ToArray());
            }

            Engine.Step(FRAME_SECONDS);
        }
        catch (Exception e)
        {
            return "can't run \"" + line + "\": " + (e.InnerException ?? e).Message + "\n";
        }

        return Screen();
    }

    // The first active component of that type, else the active object of that name
    public static object Find(string name)
    {
        GameObject[] active = Active(Engine.Roots).ToArray();

        return active.SelectMany(gameObject => gameObject.GetComponents<Component>()).FirstOrDefault(component => component.GetType().Name == name)
            ?? (object)active.FirstOrDefault(gameObject => gameObject.name == name);
    }

    private static void Call(object target, string methodName, string[] arguments)
    {
        MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == arguments.Length)
            ?? throw new ArgumentException(target.GetType().Name + " has no public " + methodName + " taking " + arguments.Length + " argument(s)");

        method.Invoke(target, method.GetParameters().Select((parameter, i) => Convert.ChangeType(arguments[i], parameter.ParameterType, CultureInfo.InvariantCulture)).ToArray());
    }

    private static IEnumerable<GameObject> Active(IEnumerable<Transform> transforms)
    {
        return transforms.Where(transform => transform.gameObject.activeSelf)
            .SelectMany(transform => Active(Enumerable.Range(0, transform.childCount).Select(transform.GetChild)).Prepend(transform.gameObject));
    }

    // Each active object by its path, with its text, sprite, a disabled button, an audio source's clip
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();

        foreach (GameObject gameObject in Active(Engine.Roots))
        {
            Text text = gameObject.GetComponent<Text>();
            Image image = gameObject.GetComponent<Image>();
            Button button = gameObject.GetComponent<Button>();
            AudioSource audioSource = gameObject.GetComponent<AudioSource>();

            string path = gameObject.name;
            for (Transform parent = gameObject.transform.parent; parent; parent = parent.parent)
            {
                path = parent.gameObject.name + "/" + path;
            }
            screen.Append(path);

            if (text)
                screen.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
            if (image && image.sprite)
                screen.Append(" [" + image.sprite.name + "]");
            if (button && !button.interactable)
                screen.Append(" (not interactable)");
            if (audioSource)
                screen.Append(" clip " + (audioSource.clip ? audioSource.clip.name : "none") + (audioSource.enabled ? ", enabled" : ", disabled") + (audioSource.isPlaying ? ", playing" : ""));

            screen.AppendLine();
        }

        return screen.ToString();
    }
}
