/*
 * Acceptance tests that drive the game through text commands passed to Program.Run ("click",
 * "key", "press", "release", "wait", and "enter", "stay", "exit" or "hit" with two object names),
 * then check scenes, components, saved preferences and printed console lines. Each test instance
 * captures console output, clears the host and saved preferences, and starts the program afresh,
 * so tests share no game state. The helpers find objects by name, counting an instantiated copy
 * under its "(Clone)" name, and count printed lines containing a marker such as "[sound] goal
 * plays".
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each of the game's jobs, played from the start as a player types it, then the rules
/// the jobs rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Collects everything printed since this test's constructor, so Count totals are cumulative
    /// over the whole test.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset-then-start sequence runs before
    /// every test; Start comes last so it sees the cleared preferences.
    /// </summary>
    public JobTests()
    {
        Console.SetOut(output);
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Program.Start();
    }

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }

    /// <summary>
    /// Returns null when neither name exists; Get then throws on the null rather than returning a
    /// default.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static string Scene => SceneManager.GetActiveScene().name;
    static string Balls => Get<Text>("BallsText").text;
    static Rigidbody2D Ball => Get<Rigidbody2D>("Ball");
    /// <summary>
    /// Counts matching lines, not occurrences, so a marker printed twice on one line counts once.
    /// </summary>
    int Count(string printed) => output.ToString().Split('\n').Count(l => l.Contains(printed));

    /// <summary>
    /// Level2 starts locked, as the level-menu test shows, so saving Level1 as 1 first lets the
    /// final click open it.
    /// </summary>
    static void ToLevel(int level)
    {
        if (level == 2)
        {
            PlayerPrefs.SetInt("Level1", 1);
        }
        Play("click Play", "click Play", "click Level" + level);
    }

    [Fact]
    public void MainMenu_PlayShowsBannerFirst_Close_StorePage_SecondEscapeQuits()
    {
        Play("click Play");
        Assert.NotNull(Find("Banner"));
        Play("click Close", "click KnockDown");
        Assert.Null(Find("Banner"));
        // Exactly one store-page line shows the KnockDown click opened the page once.
        Assert.Equal(1, Count("[browser] opens https://play.google.com/store/apps/details?id=com.examplestudio.samplegame"));
        Play("key Escape");
        Assert.NotNull(Find("Banner"));
        // Host.Quit is still false 0.4 s after the second Escape and true once 0.1 s more and a
        // Play click have run.
        Play("key Escape", "wait 0.4");
        Assert.False(Host.Quit);
        Play("wait 0.1", "click Play");
        Assert.True(Host.Quit);
        Assert.Equal("LevelMenu", Scene);
    }

    [Fact]
    public void Music_ButtonsSwapIcons_StoreSound_StopAndStartTheMusic()
    {
        AudioSource music = SoundController._sound.bG;
        Assert.True(music.isPlaying);
        Play("click MusicOff");
        Assert.False(music.isPlaying);
        // The saved Sound value is 1 while the music is off and 0 once it is back on.
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        // Find returns a GameObject, and && relies on its conversion to bool, so a missing object
        // counts as false.
        Assert.True(Find("MusicOffIcon") && !Find("MusicOnIcon"));
        Play("click MusicOn");
        Assert.True(music.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(!Find("MusicOffIcon") && Find("MusicOnIcon"));
    }

    [Fact]
    public void LevelMenu_LockedLevel_EscapeBack_LevelOpens_DeleteWipes_InfiniteMode()
    {
        ToLevel(1);
        Assert.Equal("Level1", Scene);
        // Escape from a level returns to the level menu, and clicking the still-locked Level2
        // leaves the scene unchanged.
        Play("key Escape", "click Level2");
        Assert.Equal("LevelMenu", Scene);
        Assert.False(Get<Button>("Level2").interactable);
        Play("key Escape");
        Assert.Equal("MainMenu", Scene);
        ToLevel(2);
        Assert.Equal("Level2", Scene);
        // Delete resets Level1 to 0, and the InfiniteMode click saves its name under LevelLoad and
        // removes the LevelScelection object.
        Play("key Escape", "key Delete", "click InfiniteMode");
        Assert.Equal(0, PlayerPrefs.GetInt("Level1"));
        Assert.Equal("InfiniteMode", PlayerPrefs.GetString("LevelLoad"));
        Assert.Null(Find("LevelScelection"));
    }

    [Fact]
    public void Throw_FlingsOppositeToDrag_Counts_DeletesDots_Damps_ReadyPressReplacesBall()
    {
        ToLevel(1);
        GameObject ball = Find("Ball");
        // The press puts BallBase at the pressed x of 0.5.
        Play("press 0.5 -2.5");
        Assert.Equal(0.5f, Find("BallBase").transform.position.x);
        // Releasing at (0, -4.5) gives a straight-up speed of 12, clears the ball's children and
        // removes BallBase.
        Play("release 0 -4.5");
        Assert.Equal(12, Ball.velocity.y, 3);
        Assert.Equal(0, Ball.velocity.x, 3);
        Assert.Equal(0, ball.transform.childCount);
        Assert.Null(Find("BallBase"));
        Assert.Equal(1, Count("[sound] release plays"));
        // 1.4 s after release the ball is undamped and the count has gone from 3 to 2; by 1.6 s
        // its drag is 5.
        Play("wait 1.4");
        Assert.Equal("2", Balls);
        Assert.Equal(0, Ball.drag);
        Play("wait 0.2");
        Assert.Equal(5, Ball.drag);
        Play("press 0 -2.5");
        // The old ball object now converts to false while a fresh Ball exists at rest.
        Assert.False(ball);
        Assert.Equal(0, Ball.velocity.y);
    }

    [Fact]
    public void Throw_SpeedClampedTo200And1400_NothingWithinPointTwo()
    {
        ToLevel(1);
        // A 0.1 drag throws nothing and leaves the count at 3, while a 0.4 drag gives speed 4 and
        // a 7.5 drag gives 28, the same 1:7 ratio as 200 and 1400.
        Play("press 0 -2.5", "release 0 -2.6", "wait 1");
        Assert.Equal(0, Ball.velocity.y);
        Assert.Equal("3", Balls);
        Play("press 0 -2.5", "release 0 -2.9", "wait 1");
        Assert.Equal(4, Ball.velocity.y, 3);
        Play("press 0 -2.5", "release 0 -10");
        Assert.Equal(28, Ball.velocity.y, 3);
    }

    [Fact]
    public void LevelFailed_PressWithNoBallsLeft_ShowsPanel_StopsThrowing_RestartReloads()
    {
        ToLevel(1);
        // Three full throws use up all three balls.
        for (int i = 0; i < 3; i++)
        {
            Play("press 0 -2.5", "release 0 -4.5", "wait 1");
        }
        Assert.Equal("0", Balls);
        Assert.Null(Find("LevelFailed"));
        // The fourth press shows nothing at once; within 0.5 s the fail panel appears and
        // PlayField is gone.
        Play("press 0 -2.5", "wait 0.5");
        Assert.NotNull(Find("LevelFailed"));
        Assert.Null(Find("PlayField"));
        Play("click FailRestart");
        Assert.Equal("3", Balls);
        Assert.Null(Find("LevelFailed"));
    }

    [Fact]
    public void LevelComplete_GoalSlowsSnapsAndShowsPanel_RecordsLevel_UnlocksNext()
    {
        ToLevel(1);
        // Entering the goal cuts the upward speed from 12 to 0.6, a twentieth.
        Play("press 0 -2.5", "release 0 -4.5", "enter Ball Goal");
        Assert.Equal(0.6f, Ball.velocity.y, 3);
        Assert.Equal(1, Count("[sound] goal plays"));
        // Staying in the goal shows GoalEffect and turns the PlayField collider off; the effect's
        // x scale is 2 after 0.1 s, the ball sits at y 4 after 0.4 s, and the completed panel
        // appears between 0.4 and 0.5 s.
        Play("stay Ball Goal");
        Assert.NotNull(Find("GoalEffect"));
        Assert.False(Get<BoxCollider2D>("PlayField").enabled);
        Play("wait 0.1");
        Assert.Equal(2, Find("GoalEffect").transform.localScale.x);
        Play("wait 0.3");
        Assert.Equal(4, Ball.transform.position.y);
        Assert.Null(Find("LevelCompleted"));
        Play("wait 0.1");
        Assert.NotNull(Find("LevelCompleted"));
        // Completion saves Level1 as 1, which is what lets Level2 open from the menu.
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
        Play("click Home", "click Level2");
        Assert.Equal("Level2", Scene);
    }

    [Fact]
    public void DoorSwitches_KeepGoalShutUntilEachIsHit_TapResetsThem()
    {
        ToLevel(2);
        // Entering the goal before the switches plays no goal sound; each switch beeps, and the
        // door stays until both have been hit.
        Play("enter Ball Goal", "enter Ball Switch1");
        Assert.Equal(0, Count("[sound] goal plays"));
        Assert.Equal(1, Count("[sound] beep plays"));
        Assert.NotNull(Find("Door"));
        Play("enter Ball Switch2");
        Assert.Null(Find("Door"));
        // A press and release puts the door back and leaves the goal collider off.
        Play("press 0 -2.5", "release 0 -2.5");
        Assert.NotNull(Find("Door"));
        Assert.False(Get<CircleCollider2D>("Goal").enabled);
    }

    [Fact]
    public void InGameMenu_PauseHoldsTimeThrowsAndInvokes_ResumeBringsThemBack_MenusGoToLevelMenu()
    {
        ToLevel(1);
        // While paused, the 2 s wait and the second throw change nothing: time scale 0, drag still
        // 0, count still 2.
        Play("press 0 -2.5", "release 0 -4.5", "click Pause", "wait 2", "press 0 -2.5", "release 0 -4.5");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("PauseMenu"));
        Assert.Equal(0, Ball.drag);
        Assert.Equal("2", Balls);
        Play("click Resume", "wait 0.2");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Get<BoxCollider2D>("PlayField").enabled);
        // Damping comes 1.5 s after Resume, as it comes between 1.4 and 1.6 s after release in the
        // throw test, so paused time did not count toward it.
        Play("wait 1.3");
        Assert.Equal(5, Ball.drag);
        Play("click Pause", "click LevelMenu");
        Assert.Equal("LevelMenu", Scene);
        // A level opened from the pause menu's LevelMenu button also returns there on Escape.
        Play("click Level1", "key Escape");
        Assert.Equal("LevelMenu", Scene);
    }

    [Fact]
    public void InGameMenu_AdOnEveryThirdRestartAndEverySecondNext()
    {
        ToLevel(1);
        // No ad after two restarts; the count is 1 after the third restart and a Next, and 2 after
        // a second Next.
        Play("click Pause", "click Restart", "click Pause", "click Restart");
        Assert.Equal(0, Count("[ad]"));
        Play("click Pause", "click Restart", "stay Ball Goal", "wait 0.5", "click Next");
        Assert.Equal(1, Count("[ad]"));
        Assert.Equal("Level2", Scene);
        Play("key Escape", "click Level1", "stay Ball Goal", "wait 0.5", "click Next");
        Assert.Equal(2, Count("[ad]"));
    }

    [Fact]
    public void BouncerPushesBallAwayAndAnimatesOneSecond_FlipperKicksItsObjectUp()
    {
        ToLevel(1);
        // The bounce sets speed 50 with both components negative, and the Bounce flag clears
        // within 1 s.
        Play("hit Ball Bouncer");
        Assert.Equal(50, Ball.velocity.magnitude, 3);
        Assert.True(Ball.velocity.x < 0 && Ball.velocity.y < 0);
        Assert.True(Get<Animator>("Bouncer").GetBool("Bounce"));
        Play("wait 1", "enter Ball Flipper");
        Assert.False(Get<Animator>("Bouncer").GetBool("Bounce"));
        // The flipper makes FlipperBar non-kinematic with an upward speed of 300.
        Assert.False(Get<Rigidbody2D>("FlipperBar").isKinematic);
        Assert.Equal(300, Get<Rigidbody2D>("FlipperBar").velocity.y);
    }

    [Fact]
    public void BreakableBlock_BallHitHidesIt_NextTapBringsItBack()
    {
        ToLevel(1);
        // A hit hides the block and disables its collider; the next press restores both.
        Play("hit Ball Block");
        Assert.False(Get<SpriteRenderer>("Block").enabled || Get<BoxCollider2D>("Block").enabled);
        Play("press 0 -2.5");
        Assert.True(Get<SpriteRenderer>("Block").enabled && Get<BoxCollider2D>("Block").enabled);
    }

    [Fact]
    public void ExtraBall_PassingThroughRefundsAThrow_SolidHitOnlyRemovesIt()
    {
        ToLevel(1);
        Play("press 0 -2.5", "release 0 -4.5", "wait 0.1");
        Assert.Equal("2", Balls);
        // Passing through the extra ball gives back a throw (2 to 3), while a solid hit after a
        // restart removes it and leaves the count at 2.
        Play("enter Ball ExtraBall");
        Assert.Equal("3", Balls);
        Assert.Null(Find("ExtraBall"));
        Play("click Pause", "click Restart", "press 0 -2.5", "release 0 -4.5", "hit Ball ExtraBall", "wait 0.1");
        Assert.Null(Find("ExtraBall"));
        Assert.Equal("2", Balls);
    }

    [Fact]
    public void Water_BallDisappearsWithSound_NextPressBringsACountedBall()
    {
        ToLevel(1);
        GameObject ball = Find("Ball");
        // The water trigger deactivates the ball rather than destroying it, so the kept reference
        // stays valid; the next throw uses a new Ball and counts down to 2.
        Play("stay Ball Water");
        Assert.False(ball.activeSelf);
        Assert.Equal(1, Count("[sound] water plays"));
        Play("press 0 -2.5", "release 0 -2.5");
        Assert.True(Find("Ball") && Find("Ball") != ball);
        Assert.Equal("2", Balls);
    }

    [Fact]
    public void Teleport_MovesAndShutsTargetBriefly_Teleport2_MovesWithNoPause()
    {
        ToLevel(1);
        Play("enter Ball Teleport");
        // Teleport moves the ball to (-4, 3) and turns its target's collider off, on again within
        // 0.2 s; Teleport2 moves it to (-4, -3) with its target left on.
        Assert.Equal(new Vector2(-4, 3), (Vector2)Ball.transform.position);
        Assert.False(Get<CircleCollider2D>("TeleportTarget").enabled);
        Play("wait 0.2", "enter Ball Teleport2");
        Assert.True(Get<CircleCollider2D>("TeleportTarget").enabled);
        Assert.Equal(new Vector2(-4, -3), (Vector2)Ball.transform.position);
        Assert.True(Get<CircleCollider2D>("Teleport2Target").enabled);
    }

    [Fact]
    public void TeleportBoth_DrawsIn_MovesAfterASecond_GrowsBack_RestoresVelocity_ReopensPortal()
    {
        ToLevel(2);
        // Quotes keep names with spaces as one argument.
        Play("press 0 -2.5", "release 0 -4.5", "enter Ball \"Teleport In\"");
        // On entry the ball stops, turns kinematic at x -3 with the blue particle, and the exit is
        // shut; after 1 s it is at x 3, shrunk below 0.05, with the red particle; 1.2 s later it
        // is back to size 1, dynamic, moving up at 12 again.
        Assert.Equal(0, Ball.velocity.y);
        Assert.True(Ball.isKinematic);
        Assert.Equal(-3, Ball.transform.position.x);
        Assert.NotNull(Find("BlueParticle"));
        Assert.False(Get<CircleCollider2D>("Teleport Out").enabled);
        Play("wait 1");
        Assert.Equal(3, Ball.transform.position.x);
        Assert.True(Ball.transform.localScale.x < 0.05f);
        Assert.NotNull(Find("RedParticle"));
        Play("wait 1.2");
        Assert.Equal(1, Ball.transform.localScale.x, 1);
        Assert.False(Ball.isKinematic);
        Assert.Equal(12, Ball.velocity.y, 3);
        // The exit reopens between 1.9 and 2.0 s after the ball regained its size.
        Play("wait 1.9");
        Assert.False(Get<CircleCollider2D>("Teleport Out").enabled);
        Play("wait 0.1");
        Assert.True(Get<CircleCollider2D>("Teleport Out").enabled);
        // Using the second entrance shuts only its own exit, Teleport Out (1), while the first
        // stays open.
        Play("enter Ball \"Teleport In\"", "wait 2.3", "enter Ball \"Teleport In (1)\"", "wait 2");
        Assert.True(Get<CircleCollider2D>("Teleport Out").enabled);
        Assert.False(Get<CircleCollider2D>("Teleport Out (1)").enabled);
    }

    [Fact]
    public void MovingParts_PatrolsTurnAndReverse_JumpOnHit_RiseUntilGoal_Spin()
    {
        ToLevel(1);
        Transform mover = Find("Mover").transform, riser = Find("Riser").transform, spinner = Find("Spinner").transform;
        Play("enter Mover TurnLeft");
        // Over 1 s the mover goes 1 left, the riser 1 up and the spinner turns 200 degrees.
        float x = mover.position.x, rise = riser.position.y, angle = spinner.localEulerAngles.z;
        Play("wait 1");
        Assert.Equal(x - 1, mover.position.x, 3);
        Assert.Equal(rise + 1, riser.position.y, 3);
        Assert.Equal(angle + 200, spinner.localEulerAngles.z, 2);
        // A ball hit keeps the mover heading left; a block hit reverses it to right.
        Play("hit Mover Ball");
        Assert.True(mover.GetComponent<Movement>().left);
        Play("hit Mover Block");
        Assert.True(mover.GetComponent<Movement>().right && !mover.GetComponent<Movement>().left);
        Play("enter Platform PlatformLeft");
        Assert.True(Get<PositionMoving>("Platform").left);
        Play("hit Jumper Ball");
        // A ball hit puts the jumper at (0, 2.5).
        Assert.Equal(new Vector2(0, 2.5f), (Vector2)Find("Jumper").transform.position);
        // Once the ball stays in the goal the riser stops rising.
        Play("stay Ball Goal");
        rise = riser.position.y;
        Play("wait 1");
        Assert.Equal(rise, riser.position.y);
    }

    [Fact]
    public void Spawners_PrefabEveryFifthSecond_ArrowOnExit_EffectOnEnter_RemovalPastBounds()
    {
        ToLevel(2);
        Play("wait 1");
        GameObject[] air = Host.Active.Where(o => o.name.StartsWith("Air") && o.name.EndsWith("(Clone)")).ToArray();
        // After 1 s six Air clones are active, all within x -5 to 5.
        Assert.Equal(6, air.Length);
        Assert.All(air, a => Assert.InRange(a.transform.position.x, -5, 5));
        // Leaving ArrowGate spawns an Arrow clone, and entering EffectZone spawns an Effect clone.
        Play("exit Arrow ArrowGate", "enter Ball EffectZone");
        Assert.NotNull(Find("Arrow(Clone)"));
        Assert.NotNull(Find("Effect(Clone)"));
    }

    [Fact]
    public void Sound_OneControllerLivesAcrossLoads_EffectsPlayOnTheirEvents()
    {
        SoundController sound = SoundController._sound;
        Play("click Play", "click Play", "key Escape");
        Assert.Equal("MainMenu", Scene);
        // Returning to the main menu keeps the same SoundController instance, and only one active
        // object carries one, so loading a scene does not add a second.
        Assert.Same(sound, SoundController._sound);
        Assert.Single(Host.Active, o => o.GetComponent<SoundController>() != null);
        Assert.True(sound.bG.isPlaying);
        ToLevel(1);
        Play("hit Ball Bouncer", "hit Ball Block");
        Assert.Equal(1, Count("[sound] bounce plays"));
        Assert.Equal(1, Count("[sound] breaking plays"));
    }
}
