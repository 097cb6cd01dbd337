// The start: loads scene 0, runs the player loop on simulated time and reads typed lines as the player's input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Setting the invariant culture for every thread makes printed decimals such as the
        // player's x position use a point, whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // The data folder comes from the GAME_DATA environment variable; when it is not set, the
        // relative folder game-data is used.
        SceneBuilder.Launch(System.Environment.GetEnvironmentVariable("GAME_DATA") ?? "game-data");
        EngineHost.Run(1f);
        Print();
        // The splash screen lasts half a second, so this waits on simulated time until the main
        // screen becomes the target, then runs one more second before the second Print.
        EngineHost.RunUntil(() => UIsManager.Instance.targetScreen != null && UIsManager.Instance.targetScreen.name == Screens.main, 10f);
        EngineHost.Run(1f);
        Print();
        string line;
        // The loop ends when the game asks to quit or standard input reaches its end; both exits
        // reach a Quit call.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Splitting with RemoveEmptyEntries ignores repeated spaces, and a blank line gives no
            // words and is skipped without printing.
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            string answer = null;
            try
            {
                switch (words[0])
                {
                    case "tap":
                        answer = Controls.Tap(words[1]);
                        // Actions that change the game run 1.5 simulated seconds so their effects
                        // appear in the Print below. Drag advances no time itself, and wait runs
                        // only the seconds it is given.
                        EngineHost.Run(1.5f);
                        break;
                    case "key":
                        EngineHost.PressKey(Enum.Parse<KeyCode>(words[1]));
                        EngineHost.Run(1.5f);
                        break;
                    case "drag":
                        EngineHost.Drag(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "set":
                        answer = Controls.Set(words[1], words[2]);
                        EngineHost.Run(1.5f);
                        break;
                    case "wait":
                        EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "show":
                        break;
                    case "quit":
                        EngineHost.Quit();
                        // Returning here skips the Quit after the loop, since it has just been
                        // called.
                        return;
                    default:
                        answer = Usage;
                        break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                // A line with a missing or unreadable word: the usage line, and the game goes on.
                answer = Usage;
            }
            if (answer != null)
                Console.WriteLine(answer);
            Print();
        }
        EngineHost.Quit();
    }

    const string Usage = "lines: tap NAME | key NAME | drag DX | set NAME VALUE | wait SECONDS | show | quit";

    /// <summary>
    /// Counts the EngineHost.Errors entries already printed, so each error is printed once, by the
    /// first Print that finds it.
    /// </summary>
    static int errorsShown;

    static void Print()
    {
        Console.WriteLine(Controls.Show());
        for (; errorsShown < EngineHost.Errors.Count; errorsShown++)
            Console.WriteLine("error: " + EngineHost.Errors[errorsShown]);
    }
}
