/*
 * Drives the game from standard input: each line runs one or more frames with the named inputs
 * held, then prints a snapshot of the frame count, scene, stage, player counters and every active
 * object. Main registers the scene builders before asking for scene 0, which is built at the start
 * of the first frame. The loop ends when the game quits or input runs out.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the engine's other part: loads scene 0, runs the frames of each typed line and prints
/// what would be seen after it.
/// </summary>
public static class Program
{
    /// <summary>
    /// Total frames run across all lines, printed with each snapshot.
    /// </summary>
    private static int frames;

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            Play(line);
            Print();
        }
    }

    /// <summary>
    /// A line "[N] name name ..." is N frames, or one, with those names held.
    /// </summary>
    public static void Play(string line)
    {
        string[] names = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int count = 1;
        // For "15 Right" count is 15 and only Right is held. For "Jump" TryParse fails, so the
        // first word stays a held name and one frame runs. A count of zero or less runs no frame.
        bool numbered = names.Length > 0 && int.TryParse(names[0], out count);
        string[] held = numbered ? names.Skip(1).ToArray() : names;
        for (int i = 0; i < (numbered ? count : 1) && !Application.isQuitting; i++, frames++)
            Engine.Frame(held);
    }

    private static void Print()
    {
        PlayerMovement player = References.player;
        Console.WriteLine($"frame {frames} scene {SceneManager.loadedScene} stage {References.stage} canJump {player?.canJump} canDash {player?.canDash} canAttack {player?.canAttack}");
        foreach (GameObject obj in Engine.All().Where(o => o.activeInHierarchy))
        {
            Transform t = obj.transform;
            string line = $"  {obj.name} at {Show(t.position)}";
            if (t.localScale.x != 1 || t.localScale.y != 1)
                line += $" scale {Show(t.localScale)}";
            if (t.rotation.eulerAngles.z != 0)
                line += $" rotation {t.rotation.eulerAngles.z}";
            SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
            if (sprite != null)
                line += $" colour ({sprite.color.r:0.00}, {sprite.color.g:0.00}, {sprite.color.b:0.00}, {sprite.color.a:0.00})";
            Collider2D collider = obj.GetComponent<Collider2D>();
            if (collider != null)
                line += collider.isTrigger ? " trigger" : " solid";
            Console.WriteLine(line);
        }
    }

    private static string Show(Vector3 v) => $"({v.x:0.00}, {v.y:0.00})";
}
