// The host: plays the engine's part for the game. It builds the scenes in code, runs the frames and
// turns typed lines (the commands the README lists) into touches, printing what the game prints.
// Usage: Host [commands-file] [--save DIR]; reads standard input when no file is named.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        string file = null;
        string save = Path.Combine(Directory.GetCurrentDirectory(), "save");
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--save" && i + 1 < args.Length)
                save = args[++i];
            else
                file = args[i];
        }
        TextReader input = file == null ? Console.In : new StreamReader(file);
        bool echo = file != null || Console.IsInputRedirected;
        Boot(save);
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;
            if (echo)
                Console.Out.WriteLine("> " + line.Trim());
            Run(line);
        }
    }

    /// <summary>Starts the game afresh on the save folder: a new engine, new game singletons, the menu loaded (a frame loads it, one more starts it).</summary>
    public static void Boot(string saveDir)
    {
        Engine.Reset(Path.GetFullPath(saveDir));
        foreach (Type t in typeof(GameContext).Assembly.GetTypes())
            for (Type b = t.BaseType; b != null; b = b.BaseType)
                if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Single<>))
                    b.GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // A new process reads the saved prefs again.
        typeof(PreviewLabs.PlayerPrefs).GetField("loadedFrom", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, null);
        Engine.RegisterScene("Start", StartScene.Build);
        Engine.RegisterScene("Garage", GarageScene.Build);
        PlayScenes.Register();
        SceneManager.LoadScene("Start");
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Runs one command and a frame; returns what was printed meanwhile (also echoed).</summary>
    public static string Run(string line)
    {
        TextWriter real = Console.Out;
        Tee tee = new Tee(real);
        Console.SetOut(tee);
        try
        {
            Do(line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
        }
        catch (Exception e)
        {
            Console.Out.WriteLine(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }
        finally
        {
            Console.SetOut(real);
        }
        return tee.Text.ToString();
    }

    static void Do(string[] a)
    {
        if (a.Length == 0)
            return;
        string name = a.Length > 1 ? a[1] : "";
        float x, y;
        bool ok = true;
        switch (a.Length + " " + a[0])
        {
            case "2 tap": ok = Engine.Tap(name); break;
            case "2 hold": ok = Engine.Hold(name); break;
            case "2 release": ok = Engine.Release(name); break;
            case "4 drag": ok = Num(a[2], out x) & Num(a[3], out y) && Engine.Drag(name, x, y); break;
            case "3 pick": ok = Num(a[2], out x) && Engine.Pick(name, (int)x); break;
            case "2 tilt": if (ok = Num(name, out x)) Engine.Tilt(x); break;
            case "3 click": if (ok = Num(a[1], out x) & Num(a[2], out y)) Engine.Click(x, y); break;
            case "1 focus": Engine.Focus(); break;
            case "2 wait": if (ok = Num(name, out x)) Engine.Wait(x); break;
            case "1 show": Console.Out.Write(Engine.Show()); break;
            case "1 quit": Application.Quit(); return;
            default:
                Console.Out.WriteLine("unknown command: " + string.Join(" ", a));
                return;
        }
        if (!ok)
            Console.Out.WriteLine("cannot " + string.Join(" ", a));
        Engine.Frame();
    }

    static bool Num(string s, out float v)
    {
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
    }

    // Writes to the real console and keeps a copy.
    sealed class Tee : TextWriter
    {
        readonly TextWriter real;
        public readonly StringBuilder Text = new StringBuilder();
        public Tee(TextWriter real) { this.real = real; }
        public override Encoding Encoding => real.Encoding;
        public override void Write(char c) { Text.Append(c); real.Write(c); }
        public override void Write(string s) { Text.Append(s); real.Write(s); }
        public override void Write(char[] b, int i, int n) { Text.Append(b, i, n); real.Write(b, i, n); }
    }
}
