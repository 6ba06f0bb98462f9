/*
 * Builds the game's three scenes in code. Register maps build indexes to builder methods, and
 * SceneManager calls one when a scene loads. Each builder creates objects through Make, or through
 * Box when a collider is needed. Hidden switches off prefabs and texts shown later, so they are
 * skipped until copied or activated. The level builder also wires the player's controller fields
 * by reflection and hands the spawner its clips, note lists and texts.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The three scenes of the build, made in code: 0 the menu, 1 the level, 2 the end.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Ground and the low ceiling use this layer, and the controller's ground mask is 1 &lt;&lt; 8,
    /// that is 256, so its checks see only them.
    /// </summary>
    private const int GroundLayer = 8;

    public static void Register()
    {
        SceneManager.builders[0] = Menu;
        SceneManager.builders[1] = Level;
        SceneManager.builders[2] = End;
    }

    private static void Menu()
    {
        GameObject last = Hidden(Make("Menu text: press any key to play", 0, -1, null, typeof(RectTransform), typeof(MenuText)));
        Make("Menu text: jump, dash and attack on the beat", 0, 0, null, typeof(RectTransform), typeof(MenuText)).GetComponent<MenuText>().nextText = last;
        Make("Title", 0, 2, null, typeof(RectTransform), typeof(TextMove));
        Make("Quit", 0, 0, null, typeof(Quit));
    }

    /// <summary>
    /// Ground from x -4 to 14 and from 17 on, a low ceiling from 3 to 6, checkpoints at 0 and 12,
    /// progress points at 8, 20 and 28 and the wall at 24. The UI lies at y 200.
    /// </summary>
    private static void Level()
    {
        // At y 0.5 with height 1, the player's bottom sits at 0, the top of the ground box centred
        // at -1 with height 2.
        GameObject player = Box("Player", 0, 0.5f, 1, 1, false, null, typeof(Rigidbody2D), typeof(CharacterController2D), typeof(EffectManager), typeof(PlayerMovement), typeof(Checkpoints));
        player.tag = "Player";
        var controller = player.GetComponent<CharacterController2D>();
        // Engine.Set looks fields up by name, so these strings must match the controller's private
        // fields exactly; with a wrong name GetField gives null and the call fails.
        Engine.Set(controller, "m_GroundCheck", Make("Ground check", 0, -0.5f, player.transform).transform);
        Engine.Set(controller, "m_CeilingCheck", Make("Ceiling check", 0, 0.5f, player.transform).transform);
        Engine.Set(controller, "m_WhatIsGround", (LayerMask)(1 << GroundLayer));
        var effects = player.GetComponent<EffectManager>();
        effects.jumpEffect = Effect("Jump effect", 0);
        effects.dashEffect = Effect("Dash effect", 0);
        effects.attackEffect = Effect("Attack effect", 1, typeof(Collider2D));
        effects.attackEffect.tag = "Attack Effect";
        effects.attackEffect.GetComponent<Collider2D>().isTrigger = true;

        Box("Ground", 5, -1, 18, 2, false, null).layer = GroundLayer;
        Box("Ground", 28.5f, -1, 23, 2, false, null).layer = GroundLayer;
        // Centred at 1.6 with height 1, the ceiling's underside is at 1.1, only 0.1 above the
        // standing player's top at 1.
        Box("Low ceiling", 4.5f, 1.6f, 3, 1, false, null).layer = GroundLayer;
        Box("Checkpoint 1", 0, 0.5f, 1, 1, true, null).tag = "Checkpoint";
        Box("Checkpoint 2", 12, 0.5f, 1, 1, true, null).tag = "Checkpoint";
        Box("Wall", 24, 2.5f, 1, 5, false, null, typeof(SpriteRenderer), typeof(DestroyOnAttack));
        float[] points = { 8, 20, 28 };
        // Progress point n gets nextStage n and the n-th entry of points, so point 1 is at x 8.
        for (int stage = 1; stage <= 3; stage++)
            Engine.Set(Box("Progress point " + stage, points[stage - 1], 0.5f, 1, 1, true, null, typeof(ProgressPointBehaviour)).GetComponent<ProgressPointBehaviour>(), "nextStage", stage);
        Make("Camera", 0, 0, null, typeof(CameraFollowPlayer)).transform.localPosition = new Vector3(0, 0, -10);
        Make("Background", 0, 0, null, typeof(SpriteRenderer), typeof(BackgroundBehaviour), typeof(ChangeColorToBeat), typeof(RotateToBeat));
        Make("Quit", 0, 0, null, typeof(Quit));

        // Physics pairs every collider in the scene, so raising the canvas by 200 keeps the
        // detector and notes away from the player and level boxes.
        Transform canvas = Make("Canvas", 0, 200, null, typeof(RectTransform)).transform;
        Box("Detector", 0, 0, 1, 1, true, canvas, typeof(NodeDetectorBehaviour));
        var spawner = Make("Spawner", 0, -2, canvas, typeof(AudioSource), typeof(NodeListSpawner)).GetComponent<NodeListSpawner>();
        // A list crosses the detector in 8.5 s, a note every 2 s, before its clip ends.
        spawner.jumpAudio = new AudioClip("Jump track", 9);
        spawner.dashAudio = new AudioClip("Dash track", 9);
        spawner.destroyAudio = new AudioClip("Attack track", 9);
        spawner.jumpList = Notes("Jump notes", "Node Jump", "Node Jump", "Node Jump", "Node Jump");
        spawner.dashList = Notes("Dash notes", "Node Dash", "Node Jump", "Node Dash", "Node Jump");
        spawner.destroyList = Notes("Attack notes", "Node Attack", "Node Jump", "Node Attack", "Node Dash");
        spawner.dashText = Hidden(Make("Text: dash on the dash notes", 0, 3, canvas, typeof(RectTransform)));
        spawner.destroyText = Hidden(Make("Text: attack the wall", 0, 3, canvas, typeof(RectTransform)));
        Make("Text: rhythm", 0, 5, canvas, typeof(RectTransform), typeof(TextMove));
        // The hidden text is made first so it can be handed to the visible one as nextText; the
        // menu uses the same order.
        GameObject next = Hidden(Make("Text: jump on the jump notes", 0, 4, canvas, typeof(FeelTheRhtyhm)));
        Make("Text: feel the rhythm", 0, 4, canvas, typeof(FeelTheRhtyhm)).GetComponent<FeelTheRhtyhm>().nextText = next;
    }

    private static void End()
    {
        Make("Text: the end", 0, 0, null, typeof(RectTransform));
        Make("Quit", 0, 0, null, typeof(Quit));
    }

    /// <summary>
    /// An effect prefab that grows to three times its size as it fades.
    /// </summary>
    private static GameObject Effect(string name, float x, params Type[] more)
    {
        GameObject effect = Make(name, x, 0, null, new[] { typeof(SpriteRenderer), typeof(JumpEffect) }.Concat(more).ToArray());
        Engine.Set(effect.GetComponent<JumpEffect>(), "maxSize", 3f);
        return Hidden(effect);
    }

    /// <summary>
    /// A note-list prefab: a note every 4 units, the first 4 units left of the detector.
    /// </summary>
    private static GameObject Notes(string name, params string[] tags)
    {
        // With four tags the notes sit at local x 0, -4, -8 and -12 inside the list, so relative
        // to the list's parent they are at -4, -8, -12 and -16.
        GameObject list = Make(name, -4, 0, null, typeof(RectTransform), typeof(NoteBehaviour));
        for (int i = 0; i < tags.Length; i++)
            Box(tags[i], -4 * i, 0, 1, 1, true, list.transform).tag = tags[i];
        return Hidden(list);
    }

    private static GameObject Box(string name, float x, float y, float width, float height, bool trigger, Transform parent, params Type[] types)
    {
        // Collider2D always follows the transform, so each Box has a collider whose size and
        // trigger flag are set below.
        GameObject obj = Make(name, x, y, parent, new[] { typeof(Collider2D) }.Concat(types).ToArray());
        obj.GetComponent<Collider2D>().size = new Vector2(width, height);
        obj.GetComponent<Collider2D>().isTrigger = trigger;
        return obj;
    }

    /// <summary>
    /// The new object starts as a scene root. Setting a parent moves it into that parent's
    /// children, and the position is then local to that parent.
    /// </summary>
    private static GameObject Make(string name, float x, float y, Transform parent, params Type[] types)
    {
        var obj = new GameObject(name, types);
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    private static GameObject Hidden(GameObject obj)
    {
        // An inactive object runs no scripts, takes no part in physics and is not printed.
        // Instantiate activates its copies, so a hidden prefab still yields visible clones.
        obj.SetActive(false);
        return obj;
    }
}
