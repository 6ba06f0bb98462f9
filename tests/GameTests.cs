/*
 * Checks the example game end to end. Each test registers the scene builders, resets the shared
 * static state and loads a scene by running one frame. It then drives frames with Program.Play and
 * inspects objects found by name, the player's counters and the scene index. Frames last 0.02 s,
 * so 50 frames is one second, and the frame counts below are chosen to land just before or after a
 * timed change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each job of the game, then the rules that the jobs rest on. Each loads a fresh
/// scene of the example and plays lines of input as the example does.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Scenes, stage and quitting are static and outlive each test, hence the reset here and the
    /// assembly attribute that stops tests from running in parallel.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        References.stage = 0;
        Application.isQuitting = false;
    }

    private static PlayerMovement Player => References.player;

    private static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();

    /// <summary>
    /// LoadScene only records the request; the empty line runs one frame whose start builds the
    /// scene and runs Awake and Start.
    /// </summary>
    private static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Program.Play("");
    }

    private static GameObject Find(string name) => Engine.All().FirstOrDefault(o => o.name == name);

    private static void Teleport(float x, float y) => Player.transform.position = new Vector3(x, y, 0);

    [Fact]
    public void AnyKeyShowsTheNextMenuTextThenLoadsTheLevel()
    {
        Load(0);
        GameObject first = Find("Menu text: jump, dash and attack on the beat"), last = Find("Menu text: press any key to play");
        Program.Play("Space");
        Assert.False(first.activeSelf);
        Assert.True(last.activeSelf);
        Assert.Equal(0, SceneManager.loadedScene);
        // An empty frame releases Space, because a press counts only when the name was not held
        // the frame before.
        Program.Play("");
        Program.Play("Space");
        Assert.Equal(1, SceneManager.loadedScene);
    }

    [Fact]
    public void RunMovesThePlayerAndTurnsIt()
    {
        Load(1);
        Program.Play("15 Right");
        Assert.InRange(Body.velocity.x, 7.8f, 8.2f);
        Assert.Equal(1, Player.transform.localScale.x);
        Program.Play("15 Left");
        Assert.True(Body.velocity.x < 0);
        Assert.Equal(-1, Player.transform.localScale.x);
    }

    [Fact]
    public void JumpOnAJumpNoteJumpsWithAnEffectAndLands()
    {
        Load(1);
        int landings = 0;
        Player.GetComponent<CharacterController2D>().OnLandEvent.AddListener(() => landings++);
        // After 100 frames, 2 s, the first jump note is expected inside the detector, so canJump
        // reads 1.
        Program.Play("100");
        Assert.Equal(1, Player.canJump);
        Program.Play("Jump");
        Program.Play("20");
        Assert.True(Player.transform.position.y > 2);
        GameObject effect = Find("Jump effect(Clone)");
        Assert.Same(Player.transform, effect.transform.parent);
        Assert.True(effect.transform.localScale.x > 1 && effect.GetComponent<SpriteRenderer>().color.a < 1);
        landings = 0;
        // Seventy more frames let the jump effect fade away and the player land with its bottom on
        // the ground top at 0, with exactly one landing.
        Program.Play("70");
        Assert.Null(Find("Jump effect(Clone)"));
        Assert.Equal(0.5, Player.transform.position.y, 2);
        Assert.Equal(1, landings);
    }

    [Fact]
    public void DashOnADashNotePushesTheFacingWayEvenInTheAir()
    {
        References.stage = 1;
        Load(1);
        Program.Play("100");
        Assert.Equal(1, Player.canDash);
        Teleport(0, 5);
        Program.Play("Dash");
        Program.Play("");
        Assert.True(Body.velocity.x > 15);
        Assert.NotNull(Find("Dash effect(Clone)"));
    }

    [Fact]
    public void AttackOnAnAttackNoteOpensTheWallForItsSeconds()
    {
        References.stage = 2;
        Load(1);
        Teleport(23, 0.5f);
        Program.Play("100");
        Assert.Equal(1, Player.canAttack);
        Program.Play("Attack");
        Program.Play("");
        Assert.Equal("Attack Effect", Find("Attack effect(Clone)").tag);
        GameObject wall = Find("Wall");
        Assert.True(wall.GetComponent<Collider2D>().isTrigger);
        Assert.Equal(0.5f, wall.GetComponent<SpriteRenderer>().color.a);
        // The attack frame, one empty frame, then 20 and 70 more leave the wall open after 92
        // frames; 15 more shut it by 107, so the opening ends between about 1.84 and 2.14 s.
        Program.Play("20 Right");
        Assert.True(Player.transform.position.x > 25);
        Program.Play("70");
        Assert.True(wall.GetComponent<Collider2D>().isTrigger);
        Program.Play("15");
        Assert.False(wall.GetComponent<Collider2D>().isTrigger);
        Assert.Equal(1, wall.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void TheTrackSpawnsAListThatScrollsIsCountedAndGoes()
    {
        Load(1);
        AudioSource track = Find("Spawner").GetComponent<AudioSource>();
        Assert.True(track.isPlaying);
        Assert.Equal("Jump track", track.clip.name);
        GameObject list = Find("Jump notes(Clone)");
        Assert.Same(Find("Canvas").transform, list.transform.parent);
        float start = list.transform.position.x;
        Program.Play("100");
        // 100 frames move the list 4 units, 2 units a second, so notes 4 units apart arrive every
        // 2 s.
        Assert.Equal(start + 4, list.transform.position.x, 1);
        Assert.Equal(1, Player.canJump);
        Program.Play("30");
        Assert.Equal(0, Player.canJump);
        Assert.Equal(3, list.transform.childCount);
        // After 460 frames since the load, 9.2 s, the 9 s clip has ended, the old list is gone and
        // a fresh copy holds all four notes.
        Program.Play("330");
        Assert.DoesNotContain(list, Engine.All());
        Assert.Equal(4, Find("Jump notes(Clone)").transform.childCount);
    }

    [Fact]
    public void ProgressPointsRaiseTheStageAndTheLastLoadsTheEnd()
    {
        Load(1);
        Teleport(8, 0.5f);
        Program.Play("");
        Assert.Equal(1, References.stage);
        Assert.Null(Find("Progress point 1"));
        // The jump track must run out, 460 frames being 9.2 s against its 9 s, before the stage 1
        // track and list start.
        Program.Play("460");
        Assert.Equal("Dash track", Find("Spawner").GetComponent<AudioSource>().clip.name);
        Assert.NotNull(Find("Dash notes(Clone)"));
        Assert.True(Find("Text: dash on the dash notes").activeSelf);
        Teleport(28, 0.5f);
        Program.Play("");
        Assert.Equal(2, SceneManager.loadedScene);
        Assert.Equal(1, References.stage);
    }

    [Fact]
    public void AFallReturnsThePlayerToTheLastCheckpointTouched()
    {
        Load(1);
        // Clearing the recorded checkpoint shows that a fall with none recorded still ends at the
        // start, x 0, above the gap between the ground ending at 14 and the ground starting at 17.
        Engine.Set(Player.GetComponent<Checkpoints>(), "lastCheckpoint", null);
        Teleport(15.5f, 0.5f);
        Program.Play("240");
        Assert.Equal(0, Player.transform.position.x, 1);
        Teleport(12, 0.5f);
        Program.Play("");
        Teleport(15.5f, 0.5f);
        Program.Play("240");
        Assert.Equal(12, Player.transform.position.x, 1);
        Assert.Equal(0.5, Player.transform.position.y, 1);
    }

    [Fact]
    public void CameraAndBackgroundFollowThePlayer()
    {
        Load(1);
        Program.Play("10 Right");
        Transform camera = Find("Camera").transform;
        Vector3 player = Player.transform.position, before = camera.position;
        Program.Play("");
        // One frame moves the camera half the remaining distance; the background stays at half the
        // player's position.
        Assert.Equal(before.x + (player.x - before.x) * 0.5, camera.position.x, 4);
        Assert.Equal(-10, camera.position.z);
        Vector3 background = Find("Background").transform.position;
        Assert.Equal(player.x * 0.5, background.x, 4);
        Assert.Equal(player.y * 0.5, background.y, 4);
    }

    [Fact]
    public void BeatMotionsChangeEveryHalfSecond()
    {
        Load(1);
        Transform background = Find("Background").transform, text = Find("Text: rhythm").transform;
        float y = text.position.y;
        // Counting the load frame, 31 frames pass 0.5 s and 58 frames pass 1 s, so each Play lands
        // after a different beat.
        Program.Play("30");
        Assert.Equal(5, background.rotation.eulerAngles.z);
        Assert.NotEqual(Color.white, background.GetComponent<SpriteRenderer>().color);
        Assert.Equal(y + 5, text.position.y);
        Program.Play("27");
        Assert.Equal(-5, background.rotation.eulerAngles.z);
        Assert.Equal(y, text.position.y);
    }

    [Fact]
    public void ATutorialTextShowsTheNextAfterItsSeconds()
    {
        Load(1);
        GameObject next = Find("Text: jump on the jump notes");
        // 145 frames, 2.9 s, are too few; 155 frames, 3.1 s, show the next text and remove the
        // first.
        Program.Play("145");
        Assert.False(next.activeSelf);
        Program.Play("10");
        Assert.True(next.activeSelf);
        Assert.Null(Find("Text: feel the rhythm"));
    }

    [Fact]
    public void EscapeQuitsAndEndsTheExample()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        // Escape quits during the first line, so the loop stops before reading Space and only one
        // snapshot is printed.
        Console.SetIn(new StringReader("Escape\nSpace\n"));
        Program.Main();
        Assert.True(Application.isQuitting);
        Assert.Single(output.ToString().Split('\n'), line => line.StartsWith("frame "));
    }

    [Fact]
    public void JumpDashAndAttackWithNoNoteInsideDoNothing()
    {
        Load(1);
        // Right after the load no note has reached the detector, so all three presses at once are
        // expected to do nothing.
        Program.Play("Jump Dash Attack");
        Program.Play("5");
        Assert.Equal(0.5, Player.transform.position.y, 3);
        Assert.Equal(0, Body.velocity.x);
        Assert.DoesNotContain(Engine.All(), o => o.name.EndsWith("effect(Clone)"));
    }

    [Fact]
    public void ALowCeilingKeepsThePlayerCrouchedAndSlower()
    {
        Load(1);
        var crouches = new List<bool>();
        Player.GetComponent<CharacterController2D>().OnCrouchEvent.AddListener(crouches.Add);
        Teleport(4.5f, 0.5f);
        Program.Play("20 Right");
        // Under the ceiling the speed stays near 2.9, against about 8 standing; 40 more frames
        // take the player past the ceiling's end at x 6, and it stands up.
        Assert.InRange(Body.velocity.x, 2.8f, 2.95f);
        Assert.Equal(new[] { true }, crouches);
        Program.Play("40 Right");
        Assert.Equal(new[] { true, false }, crouches);
        Assert.True(Body.velocity.x > 7);
    }

    [Fact]
    public void ThePlayerCannotSteerInTheAir()
    {
        Load(1);
        Teleport(0, 5);
        // In 0.2 s a fall from 5 drops only about 0.2 units, so the player is still airborne when
        // the test checks that Left did nothing.
        Program.Play("10 Left");
        Assert.Equal(0, Body.velocity.x);
        Assert.Equal(1, Player.transform.localScale.x);
    }

    [Fact]
    public void JumpAndDashCountersDoNotStayBelowZero()
    {
        Load(1);
        // Only the jump and dash counters are raised back to 0; the attack counter is left at -1.
        Player.canJump = Player.canDash = Player.canAttack = -1;
        Program.Play("");
        Assert.Equal(0, Player.canJump);
        Assert.Equal(0, Player.canDash);
        Assert.Equal(-1, Player.canAttack);
    }

    [Fact]
    public void TheDetectorDestroysAnyColliderThatLeavesIt()
    {
        Load(1);
        var stray = new GameObject("Stray", typeof(Collider2D));
        stray.transform.parent = Find("Canvas").transform;
        Program.Play("");
        // The stray first overlaps the detector at the canvas origin; moving it 5 up makes it
        // leave, which destroys it at the end of that frame.
        stray.transform.localPosition = new Vector3(0, 5, 0);
        Program.Play("");
        Assert.DoesNotContain(stray, Engine.All());
    }

    [Fact]
    public void AStageOutsideTheThreeKeepsTheTrackAndList()
    {
        Load(1);
        // Stage 3 is set after the load, and 460 frames outlast the jump track, yet the jump track
        // and list are kept.
        References.stage = 3;
        Program.Play("460");
        Assert.Equal("Jump track", Find("Spawner").GetComponent<AudioSource>().clip.name);
        Assert.NotNull(Find("Jump notes(Clone)"));
    }
}
