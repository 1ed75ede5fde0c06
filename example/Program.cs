// The host example: loads the gameplay scene, then plays the commands of standard input, one a
// line: "wait S" plays S seconds; "drop NAME" drives the current vehicle into the active drop point
// NAME; "NAME [ARG]" calls GamePlay's public method NAME, as a button does.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Builds the scene once, then handles one command per input line until input ends. A command
    /// that finds nothing to do skips the quit, scene and status steps below.
    /// </summary>
    public static void Main()
    {
        GamePlay game = Scene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // GetMethod with a name alone finds only public methods. The empty string keeps null
            // from being passed for a blank line, which then falls through to the unknown-command
            // branch.
            MethodInfo method = typeof(GamePlay).GetMethod(words.FirstOrDefault() ?? "");
            if (words.Length > 1 && words[0] == "wait")
            {
                // Parsed with the invariant culture so that 0.5 means half a second on any locale.
                // Host.Play rounds it to whole 0.1 s frames.
                Host.Play(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
            else if (words.Length > 1 && words[0] == "drop")
            {
                // The physics' part: the vehicle enters the drop point's trigger.
                DropPoint dropPoint = UnityEngine.Object.FindObjectsOfType<DropPoint>().FirstOrDefault(d => d.name == words[1]);
                if (dropPoint == null)
                {
                    Console.WriteLine("no active drop point " + words[1]);
                    continue;
                }
                // The collider comes from the minimap's target, which the game points at whichever
                // vehicle is being driven.
                dropPoint.gameObject.SendMessage("OnTriggerEnter", game.playerMiniMapTarget.m_Target.GetComponent<Collider>());
            }
            else if (method != null)
            {
                // Each parameter takes the word at its position after the command, converted to
                // the parameter's type: "CarChange UpgradedTruck" calls
                // CarChange("UpgradedTruck"). Words beyond the parameter count are ignored.
                method.Invoke(game, method.GetParameters().Select((parameter, i) => Convert.ChangeType(words[i + 1], parameter.ParameterType, CultureInfo.InvariantCulture)).ToArray());
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
                continue;
            }
            if (Host.quit)
            {
                Console.WriteLine("the game quit");
                return;
            }
            // LoadScene has already emptied the scene and set loading. A Restart asks for
            // MainScene again, so the scene is rebuilt and the new GamePlay is used from then on.
            if (Host.loading == "MainScene")
            {
                game = Scene.Load();
            }
            else if (Host.loading != null)
            {
                Console.WriteLine("scene " + Host.loading + " loaded: the gameplay scene ends here");
                return;
            }
            Console.WriteLine(Status(game));
        }
    }

    /// <summary>
    /// Names, in field order, every GamePlay field (private ones too) that holds an active object,
    /// then every Text field with non-empty text as name=text. Null vehicle or camera targets print
    /// as empty, and only active drop points are listed.
    /// </summary>
    static string Status(GamePlay game)
    {
        string active = "", texts = "";
        foreach (FieldInfo field in typeof(GamePlay).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            object value = field.GetValue(game);
            if (value is GameObject gameObject && gameObject.activeSelf)
            {
                active += " " + field.Name;
            }
            else if (value is Text text && !string.IsNullOrEmpty(text.text))
            {
                texts += " " + field.Name + "=" + text.text;
            }
        }
        return string.Format(CultureInfo.InvariantCulture, "t={0:0.0} timeScale={1} volume={2} active:{3}{4} vehicle={5} playerCam={6} bikeCam={7} dropPoints={8}",
            Host.played, Time.timeScale, AudioListener.volume, active, texts,
            game.playerMiniMapTarget.m_Target?.name, game.playerCam.playerCar?.name, game.bikeCam.target?.name,
            string.Join(",", UnityEngine.Object.FindObjectsOfType<DropPoint>().Select(d => d.name)));
    }
}
