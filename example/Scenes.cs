// The game's scenes, built in code from the game's own classes where the engine would load scene
// files; the art is a blank placeholder. Build order: MainMenu, LevelMenu, Level1, Level2.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs while a scene loads, after the old scene's objects are destroyed; the objects
/// it creates are woken only when it returns.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The list position is the build index, so this order makes MainMenu 0 and Level2 3; it must
    /// run before any LoadScene, which looks names up in this list and prints an error for one it
    /// cannot find.
    /// </summary>
    public static void Register()
    {
        Host.Scenes.Add(("MainMenu", MainMenuScene));
        Host.Scenes.Add(("LevelMenu", LevelMenuScene));
        Host.Scenes.Add(("Level1", Level1));
        Host.Scenes.Add(("Level2", Level2));
    }

    /// <summary>
    /// The position is set before the parent, so the given x and y are world coordinates; the
    /// parent's later moves then shift the child by the same amount.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, 0);
        if (parent) made.transform.SetParent(parent.transform);
        return made;
    }

    /// <summary>
    /// Adding a component calls no message, so the values that set assigns are in place before
    /// Awake runs when the scene wakes.
    /// </summary>
    static GameObject With<T>(this GameObject target, Action<T> set = null) where T : Component, new()
    {
        T component = target.AddComponent<T>();
        set?.Invoke(component);
        return target;
    }

    /// <summary>
    /// An inactive object is skipped by waking, so its scripts get Awake only when something
    /// activates it.
    /// </summary>
    static GameObject Hidden(GameObject target)
    {
        target.SetActive(false);
        return target;
    }

    /// <summary>
    /// onClick is the delegate that the typed click command calls.
    /// </summary>
    static GameObject Button(string name, Action onClick, GameObject parent = null) =>
        Make(name, parent: parent).With<Button>(b => b.onClick = onClick);

    static void MainMenuScene()
    {
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.banner = Hidden(Make("Banner", parent: menu.gameObject));
        menu.m_Off = Hidden(Make("MusicOffIcon", parent: menu.gameObject));
        menu.m_On = Make("MusicOnIcon", parent: menu.gameObject);
        Button("Play", menu.Play);
        // As a child of the hidden banner, Close is not active and cannot be clicked until the
        // banner is shown.
        Button("Close", menu.Close, menu.banner);
        Button("KnockDown", menu.KnockDown);
        Button("MusicOff", menu.MusicOff);
        Button("MusicOn", menu.MusicOn);
        SoundController sound = Make("SoundController").AddComponent<SoundController>();
        // Every public AudioSource field gets its own child object named after the field, so the
        // printed sound lines name the field.
        foreach (FieldInfo field in typeof(SoundController).GetFields())
        {
            if (field.FieldType == typeof(AudioSource))
            {
                field.SetValue(sound, Make(field.Name, parent: sound.gameObject).AddComponent<AudioSource>());
            }
        }
        // This is set after the loop, which created the source; the source then starts playing
        // when the scene wakes and is listed as playing or stopped by show.
        sound.bG.playOnAwake = true;
    }

    static void LevelMenuScene()
    {
        LevelScelection panel = Make("LevelScelection").AddComponent<LevelScelection>();
        Button("Level1", () => panel.LoadLevel("Level1"), panel.gameObject);
        // Only the Level2 button carries LockedLevels, with levelname "1".
        Button("Level2", () => panel.LoadLevel("Level2"), panel.gameObject).With<LockedLevels>(l => l.levelname = "1");
        Button("InfiniteMode", panel.InfiniteModeButton, panel.gameObject);
    }

    /// <summary>What every level holds: the in-game UI, the play field with its ball prefab, the aim marker and the goal.</summary>
    static GameObject Level(bool doorSwitch)
    {
        // Every element is built anew for each level; all of this is rebuilt when a level loads
        // again.
        InGameUI ui = Make("InGameUI").AddComponent<InGameUI>();
        ui.levelCompleted = Make("LevelCompleted", parent: ui.gameObject);
        Button("Next", ui.Next, ui.levelCompleted);
        Button("Home", ui.Home, ui.levelCompleted);
        ui.pauseMenu = Make("PauseMenu", parent: ui.gameObject);
        Button("Resume", ui.Resume, ui.pauseMenu);
        Button("Restart", ui.Restart, ui.pauseMenu);
        Button("LevelMenu", ui.LevelMenu, ui.pauseMenu);
        // With returns the GameObject, which is what the LevelFailed field takes.
        ui.LevelFailed = Make("LevelFailed", parent: ui.gameObject).With<LevelFailed>();
        Button("FailRestart", ui.FailRestart, ui.LevelFailed);
        ui.ballsText = Make("BallsText", parent: ui.gameObject).AddComponent<Text>();
        Button("Pause", ui.Pause, ui.gameObject);

        // As a prefab, the ball is never woken, updated, shown or found by name; only its copies
        // from Instantiate take part, and these are named "Ball(Clone)".
        GameObject ball = Host.Prefab("Ball").With<Ball>().With<SpriteRenderer>().With<Rigidbody2D>().With<CircleCollider2D>().With<Trajectory>();
        // The tag is set here because Prefab takes only a name.
        ball.tag = "Ball";
        for (int i = 1; i <= 3; i++)
        {
            // The dots lie at world points (0, 0.5), (0, 1) and (0, 1.5) above the ball, and they
            // are copied with it as its children.
            Make("Dot" + i, 0, 0.5f * i, parent: ball);
        }
        // The collider makes PlayField one of the objects that receive OnMouseDown and OnMouseUp
        // when the pointer is pressed.
        Make("PlayField").With<BoxCollider2D>().With<BallThrowScript>(t => { t.ballPrefab = ball; t.speed = 300; });
        Make("BallBase").With<BallBase>();

        GameObject goal = Make("Goal", 0, 4, "Goal").With<CircleCollider2D>();
        goal.With<Goal>(g =>
        {
            g.obj = Hidden(Make("GoalEffect", 0, 4, parent: goal));
            g.door = Make("Door", 0, 4, parent: goal);
            // doorSwitch is true only in Level2.
            g.doorSwitch = doorSwitch;
        });
        // Level gives back the ball prefab so that Level2 can add to what every copy carries.
        return ball;
    }

    static void Level1()
    {
        Level(false);
        Make("Bouncer", 3, 0).With<CircleCollider2D>().With<Animator>().With<Bounce>();
        // The bar is kinematic, so AddForce leaves its velocity unchanged.
        GameObject bar = Make("FlipperBar", -3, -1).With<Rigidbody2D>(r => r.isKinematic = true);
        Make("Flipper", -3, -2).With<BoxCollider2D>().With<Flipper>(f => f.obj = bar);
        Make("Block", 0, 2).With<SpriteRenderer>().With<BoxCollider2D>().With<Destroyble>();
        Make("ExtraBall", 2, 2).With<CircleCollider2D>().With<ExtraBall>();
        Make("Water", 0, -5, "Water").With<BoxCollider2D>();
        GameObject target = Make("TeleportTarget", -4, 3).With<CircleCollider2D>();
        Make("Teleport", 4, 3).With<CircleCollider2D>().With<Teleport>(t => t.target = target);
        GameObject target2 = Make("Teleport2Target", -4, -3).With<CircleCollider2D>();
        Make("Teleport2", 4, -3).With<CircleCollider2D>().With<Teleport_2>(t => t.target = target2);
        // The tags "left" and "right" differ from the tags "Left" and "Right" on the platforms
        // below, because tags are compared case-sensitively.
        Make("TurnLeft", 4, 1, "left").With<BoxCollider2D>();
        Make("TurnRight", -4, 1, "right").With<BoxCollider2D>();
        Make("Mover", 0, 1).With<BoxCollider2D>().With<Movement>(m => { m.right = true; m.speed = 1; });
        Make("PlatformLeft", 4, -1, "Left").With<BoxCollider2D>();
        Make("PlatformRight", -4, -1, "Right").With<BoxCollider2D>();
        Make("Platform", 0, -1).With<BoxCollider2D>().With<PositionMoving>(p => { p.right = true; p.speed = 1; });
        Make("Jumper", 2, -2).With<BoxCollider2D>().With<Moving>();
        // Riser has no collider, so a typed contact with it is never delivered.
        Make("Riser", -2, -4).With<MoveUp>();
        Make("Spinner", -2, 2).With<Rotation>();
    }

    static void Level2()
    {
        // Teleport_Both goes on the ball prefab, so every thrown ball carries it along with its
        // own two particle prefabs.
        Level(true).With<Teleport_Both>(t => { t.blueParticle = Host.Prefab("BlueParticle"); t.redParticle = Host.Prefab("RedParticle"); });
        Make("Switch1", -1, 3, "Doorswitch").With<CircleCollider2D>().With<SpriteRenderer>().With<DoorSwitch>();
        Make("Switch2", 1, 3, "Doorswitch").With<CircleCollider2D>().With<SpriteRenderer>().With<DoorSwitch>();
        // Names with spaces must be quoted in typed commands.
        Make("Teleport In", -3, 0, "Teleport").With<CircleCollider2D>();
        Make("Teleport Out", 3, 0, "TeleportOut").With<CircleCollider2D>();
        Make("Teleport In (1)", -3, 1, "Teleport").With<CircleCollider2D>();
        Make("Teleport Out (1)", 3, 1, "TeleportOut").With<CircleCollider2D>();
        GameObject air = Host.Prefab("Air").With<Movement>(m => { m.left = true; m.speed = 20; })
            .With<DeletingObjects>(d => { d._x = d.isLeft = d.less = true; d.xValue = -5; });
        Make("AirLeft", 5, 4).With<AirLeft>(a => { a.prefab = air; a.startPos = new Vector3(5, 4, 0); });
        GameObject airRight = Host.Prefab("AirRight").With<Movement>(m => { m.right = true; m.speed = 20; })
            .With<DeletingObjects>(d => { d._x = d.greater = true; d.xValue = 5; });
        Make("Air_Right", -5, -4).With<Air_Right>(a => { a.prefab = airRight; a.startPos = new Vector3(-5, -4, 0); });
        GameObject arrow = Host.Prefab("Arrow").With<BoxCollider2D>();
        arrow.tag = "Arrow";
        // The prefab and this scene object share the name and tag "Arrow", but Find can only
        // return the scene one, since the prefab is never active.
        Make("Arrow", 0, -3, "Arrow").With<BoxCollider2D>();
        Make("ArrowGate", 0, -3).With<BoxCollider2D>().With<InstantiateArrow>(i => { i.obj = arrow; i.pos = new Vector3(0, -3, 0); });
        GameObject zone = Make("EffectZone", -3, -3).With<BoxCollider2D>();
        // pos takes the zone's Transform itself, not a copy of its position.
        zone.With<EffectMoving>(e => { e.obj = Host.Prefab("Effect"); e.pos = zone.transform; });
    }
}
