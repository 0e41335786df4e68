// The start: plays the host's part for the game. It builds the scenes, reads typed commands for
// the controller from standard input, runs the engine stand-in's frames and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string usage = "commands: press NAME | hold NAME [VALUE] | release NAME | type CONTROL TEXT | wait SECONDS | quit";

    public static void Main()
    {
        Scenes.Register();
        Engine.Load(0);
        Console.WriteLine(usage);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Do(line)) Print();
            else Console.WriteLine(usage);
        }
        Engine.Quit();
    }

    // Runs one typed command, at least one frame; false when the line is not a command.
    public static bool Do(string line)
    {
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2) return false;
        float value;
        bool loaded = false;
        switch (words[0])
        {
            case "press":
                Engine.SetInput(words[1], 1);
                loaded = Engine.Frame();
                Engine.SetInput(words[1], 0);
                break;
            case "hold":
                Engine.SetInput(words[1], words.Length > 2 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 1);
                loaded = Engine.Frame();
                break;
            case "release":
                Engine.SetInput(words[1], 0);
                loaded = Engine.Frame();
                break;
            case "type":
                Engine.Type(words[1], words.Length > 2 ? words[2] : "");
                loaded = Engine.Frame();
                break;
            case "wait":
                if (!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return false;
                for (int frames = Math.Max(1, (int)Math.Round(value / Time.deltaTime)); frames > 0; frames--) loaded = Engine.Frame();
                break;
            default:
                return false;
        }
        // A new scene gets its first frame, so that the print shows it.
        if (loaded) Engine.Frame();
        return true;
    }

    public static void Print()
    {
        Console.WriteLine("== " + Engine.SceneName);
        Console.WriteLine("gui: " + string.Join(" | ", Engine.Drawn));
        string[] texts = Engine.Active<TextMesh>().Select(mesh => mesh.text == "" ? "." : mesh.text).ToArray();
        if (texts.Length > 0) Console.WriteLine("text: " + string.Join(" ", texts));
        foreach (GUITexture picture in Engine.Active<GUITexture>())
            Console.WriteLine("guitexture " + picture.texture.name + " alpha " + picture.color.a.ToString("0.00", CultureInfo.InvariantCulture));
        if (Engine.Sounds.Count > 0) Console.WriteLine("sounds: " + string.Join(" ", Engine.Sounds));
        Engine.Sounds.Clear();
    }
}
