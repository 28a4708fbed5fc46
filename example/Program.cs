// Does the engine's part: loads the level built in code, turns typed commands into input and buttons, prints the scene.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Level.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so extra spaces between words do not matter.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The player is looked up again for every line because a hit reloads the level with a
            // new Player object. The result is null when no active object has the tag.
            GameObject player = GameObject.FindGameObjectWithTag("PlayerLight");
            // The list pattern needs exactly four words, and all three numbers must parse;
            // anything else falls through to the help line.
            if (words is ["move", var x, var y, var s] && Number(x) is float horizontal && Number(y) is float vertical && Number(s) is float seconds)
            {
                Engine.SetAxis("Horizontal", horizontal);
                Engine.SetAxis("Vertical", vertical);
                Engine.Run(seconds);
                // The axes go back to zero so that a later wait or fire does not keep the player
                // moving.
                Engine.SetAxis("Horizontal", 0);
                Engine.SetAxis("Vertical", 0);
            }
            else if (words is ["wait", var w] && Number(w) is float wait)
            {
                Engine.Run(wait);
            }
            else if (words is ["store"])
            {
                player?.GetComponent<LightCollision>().StoreLight();
                // One frame of 1/60 s lets the stored light or the shot show up in the printout.
                Engine.Frame(1 / 60f);
            }
            else if (words is ["fire"])
            {
                player?.GetComponent<SpawnLightBalls>().Spawn();
                Engine.Frame(1 / 60f);
            }
            else
            {
                Console.WriteLine("commands: move X Y S, wait S, store, fire");
                // This skips Print, so a bad command prints only the help line.
                continue;
            }
            Print();
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same in any locale. A failed parse gives null,
    /// which the callers' "is float" tests reject.
    /// </summary>
    static float? Number(string word) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : null;

    static void Print()
    {
        Console.WriteLine(FormattableString.Invariant($"time {Time.time:F2}  scene {Engine.scene}  Checkpoint {PlayerPrefs.GetInt("Checkpoint")}  Endgame {PlayerPrefs.GetInt("Endgame")}"));
        foreach (GameObject gameObject in Engine.objects)
        {
            // Only root objects start a branch; the recursive call prints their children.
            if (gameObject.transform.parent == null)
            {
                Print(gameObject, "");
            }
        }
        Console.WriteLine();
    }

    // Active objects, children indented, with what is off or set
    static void Print(GameObject gameObject, string indent)
    {
        // An inactive object is skipped together with all its children, even active ones.
        if (!gameObject.activeSelf)
        {
            return;
        }
        string line = $"{indent}{gameObject.name} [{gameObject.tag}] {gameObject.transform.position}";
        MeshRenderer renderer = gameObject.GetComponent<MeshRenderer>();
        // With no renderer the comparison is null == false, which is false, so only a present but
        // disabled renderer adds the mark.
        line += renderer?.enabled == false ? " renderer-off" : "";
        line += gameObject.GetComponent<Collider>()?.enabled == false ? " collider-off" : "";
        line += renderer?.material != null ? " material " + renderer.material.name : "";
        line += gameObject.GetComponent<Light>() is Light light ? " light " + light.color : "";
        line += gameObject.GetComponent<ParticleSystem>() is ParticleSystem particles ? " particles " + particles.startColor : "";
        line += gameObject.GetComponent<Animator>()?.state is string state ? " animator " + state : "";
        line += gameObject.GetComponent<AudioSource>()?.isPlaying == true ? " playing" : "";
        line += gameObject.GetComponent<Text>() is Text text ? $" text \"{text.text}\"" : "";
        Console.WriteLine(line);
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Print(gameObject.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}
