/*
 * Builds a small playable level as game objects with their components, and drives it from text.
 * Build creates and wires every object, Play turns one command line into held input and frames or
 * a sent message, and Status prints one line of the resulting state. The components share state
 * through ScriptableObject variable assets created in Build, each handed to several reference
 * fields, so the input, controller, animator, health bar and seeker read common values. Build must
 * run first, since it fills the fields Status reads. All its field assignments are in place before
 * any behaviour wakes on the first frame Play runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Game;
using Game.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// What a scene would hold: the level's objects, named and tagged as the scripts find them, with
/// the Inspector values set, the shared variable assets handed out and the UnityEvents wired.
/// </summary>
public class Level
{
    /// <summary>
    /// Build fills these; Status reads most of them, so a Level made with new alone has nothing to
    /// report.
    /// </summary>
    public GameObject player;
    public CharacterController controller;
    public UnitHealth health;
    public FloatVariable hp;
    public ImageFill healthBar;
    public Transform cameraTransform;
    public DialogueManager dialogue;
    public Transform hazard;
    public Transform patrol;
    public Transform seeker;
    public BoxCollider2D crate;
    public MenuManager menu;

    /// <summary>
    /// Objects are made in order and each joins the scene as it is created. Behaviours added here
    /// only wake on the first frame run, so setting their fields after AddComponent is enough.
    /// </summary>
    public static Level Build()
    {
        var level = new Level();
        // Each asset is created once and handed to one or more references below, which is how the
        // input, controller and animator come to share values.
        var axis = Variable<Vector2Variable>();
        var walking = Variable<BoolVariable>();
        var jumping = Variable<BoolVariable>();
        var onground = Variable<BoolVariable>();
        var speed = Variable<FloatVariable>();
        speed.Value = 5;
        level.hp = Variable<FloatVariable>();
        var playerPosition = Variable<Vector3Variable>();

        // Solid floor from x = -20 to 60. Its top, centre -1 plus half of height 1, is at y =
        // -0.5, the height where Host's physics stops a falling solid box.
        Box("Ground", new Vector3(20, -1, 0), new Vector2(80, 1), false);

        // The mask prefab: a solid Portal-tagged box that MaskController scales as its radius.
        var mask = Box("Mask", new Vector3(0, 0, 0), new Vector2(0.01f, 0.01f), false).gameObject;
        // Status looks the portal up by this tag. Because KeepAsPrefab takes the mask out of the
        // scene, Status reads portal=none until a copy has been instantiated.
        mask.tag = "Portal";
        var maskController = mask.AddComponent<MaskController>();
        // The controller points at its own object. Instantiate redirects references into the
        // copied hierarchy, so a copy's portal is that copy, not this prefab.
        maskController.portal = mask;
        maskController.delay = 0.5f;
        // Must come after the component is added: it drops the object from the scene and from the
        // waking list, so this MaskController never runs itself.
        Host.KeepAsPrefab(mask);

        var player = level.player = new GameObject("characterGGJ") { tag = "Player" };
        // The player's own solid box. With the default 1×1 size, a body landing on the ground top
        // at -0.5 rests with its centre at y = 0.
        player.AddComponent<BoxCollider2D>();
        var sprite = player.AddComponent<SpriteRenderer>();
        // Inputs update before the controller reads them.
        var inputs = player.AddComponent<UpdateInputs>().Inputs = ScriptableObject.CreateInstance<ConfigInputs>();
        var controller = level.controller = player.AddComponent<CharacterController>();
        // The chained assignment above leaves inputs holding the ConfigInputs asset, not the
        // UpdateInputs component. Here one Vector2Reference object becomes both the inputs' Axis
        // and the controller's Velocity.
        controller.Velocity = inputs.Axis = new Vector2Reference { UseConstant = false, Variable = axis };
        controller.Walking = new BoolReference { UseConstant = false, Variable = walking };
        controller.SpeedWalking = new FloatReference { UseConstant = false, Variable = speed };
        controller.Jumping = new BoolReference { UseConstant = false, Variable = jumping };
        controller.ForceJump = new FloatReference(400);
        controller.Onground = new BoolReference { UseConstant = false, Variable = onground };
        controller.Jumps = new IntReference(2);
        // Status prints this count as jumps=, next to the limit of 2 set just above.
        controller.count = new IntReference(0);
        controller.elapsed = 0.1f;
        controller.right = new BoolReference(true);
        controller.sprite = sprite;
        controller.radio = 0.1f;
        // The trigger is the same BoolReference the controller reads as Jumping and the animator
        // below reports, so all three share the jumping asset. Play holds or releases the button
        // named Jump.
        inputs.Commands = new List<Command> { new Command { name = "Jump", trigger = controller.Jumping, keep = true } };
        player.AddComponent<PlayerController>().mask = mask;
        var health = level.health = player.AddComponent<UnitHealth>();
        // currentHp uses level.hp, the value Status prints as hp=. The health bar is given this
        // same reference further down.
        health.currentHp = new FloatReference { UseConstant = false, Variable = level.hp };
        health.startingHp = new FloatReference();
        health.maxHP = new FloatReference(100);
        health.resetHp = true;
        // Listeners are added to damageEvent and deathEvent further down, so these event objects
        // must exist first.
        health.damageEvent = new UnityEvent();
        health.deathEvent = new UnityEvent();
        health.recoverEvent = new UnityEvent();
        player.AddComponent<DamageDetector>().intangibleTime = 1;
        var fx = player.AddComponent<FXDebug>();
        fx.intangibleTime = 0.5f;
        fx.flickerTime = 0.1f;
        fx.sprite = sprite;
        health.damageEvent.AddListener(fx.ImpactDebug);
        // Shares playerPosition with the seeker's target below.
        player.AddComponent<PositionTracking>().variable = new Vector3Reference { UseConstant = false, Variable = playerPosition };
        var animatorSetter = player.AddComponent<AnimatorParametersSetter>();
        animatorSetter.animator = player.AddComponent<Animator>();
        // Each parameter takes the controller's reference object itself, so the animator follows
        // the same assets. Status reads Walking and Jumping back with GetBool.
        animatorSetter.boolParameters.Add(new BoolParameter { name = "Walking", Variable = controller.Walking });
        animatorSetter.boolParameters.Add(new BoolParameter { name = "Jumping", Variable = controller.Jumping });
        animatorSetter.floatParameters.Add(new FloatParameter { name = "Speed", Variable = controller.SpeedWalking });
        // Made at world (0, -0.5) and then parented; SetParent keeps the world position, so with
        // the player at the origin this trigger sits at its lower edge. Being in the player's
        // hierarchy, it is never ground for the player and never forms a contact pair with the
        // player's box.
        var feet = Box("Feet", new Vector3(0, -0.5f, 0), new Vector2(0.8f, 0.2f), true);
        feet.transform.SetParent(player.transform);
        // Gets the controller's Onground reference, the one Status prints as ground=.
        feet.gameObject.AddComponent<GroundValidator>().Onground = controller.Onground;

        var cameraFollow = Add<CameraFollow>("Main Camera");
        level.cameraTransform = cameraFollow.transform;
        // Puts the camera 10 units back from the z = 0 plane where the level's boxes and points
        // sit.
        level.cameraTransform.position = new Vector3(0, 0, -10);
        cameraFollow.LevelxMin = -10;
        cameraFollow.LevelxMax = 50;
        cameraFollow.LevelyMax = 10;

        var dialogue = level.dialogue = Add<DialogueManager>("DialogueManager");
        dialogue.nameText = Add<TextMeshProUGUI>("DialogueName");
        dialogue.dialogueText = Add<TextMeshProUGUI>("DialogueText");
        dialogue.dialogueCanvasGroup = Add<CanvasGroup>("DialogueBox");
        // The dialogue box starts hidden, so Status shows dialogue alpha=0.0 until something
        // raises it.
        dialogue.dialogueCanvasGroup.alpha = 0;
        var trigger = Add<DialogueTrigger>("Dialogue1");
        trigger.dm = dialogue;
        trigger.dialogue = new Dialogue { name = "Guide", sentences = new[] { "Welcome, traveller.", "Fire1 opens a portal." } };
        // Trigger box 1 wide around x = 8. With the player's half width of 0.5, the two overlap
        // while the player's centre is strictly between x = 7 and 9.
        Box("DialogueZone", new Vector3(8, 0.5f, 0), new Vector2(1, 1.5f), true).gameObject.AddComponent<ActivateDialog>();

        // Trigger box that overlaps the player while the player's centre is strictly between x =
        // -7 and -5.
        var hazard = Box("Hazard", new Vector3(-6, 0, 0), new Vector2(1, 1), true).gameObject;
        hazard.AddComponent<DamageDealer>().damageAmount = new FloatReference(25);
        // Status prints this object's z angle as hazard=.
        hazard.AddComponent<Rotator>();
        level.hazard = hazard.transform;

        var bar = level.healthBar = Add<ImageFill>("HealthBar");
        // Adding a RectTransform replaces the object's plain Transform.
        bar.gameObject.AddComponent<RectTransform>();
        // The same reference object as health.currentHp, so the bar reads level.hp.
        bar.variable = health.currentHp;
        bar.max = new FloatReference(100);
        bar.min = new FloatReference(0);
        bar.currentMax = new FloatReference(100);
        bar.points = new FloatReference(0);
        bar.respawnPoint = new FloatReference(100);
        bar.image = Add<Image>("HealthFill");
        // Status prints this width as width= and the image's fill amount as bar=.
        bar.image.rectTransform.sizeDelta = new Vector2(200, 20);
        bar.background = Add<Image>("HealthBackground");
        // Dying calls the bar's Respawn through the health component's death event.
        health.deathEvent.AddListener(bar.Respawn);

        var patrol = Add<WaypointsSystem>("Patrol");
        patrol.waypoints = new List<Transform> { Point("PatrolA", 10, 3), Point("PatrolB", 14, 3) };
        patrol.speed = 2;
        level.patrol = patrol.transform;
        // Patrol starts on its first waypoint, (10, 3).
        level.patrol.position = new Vector3(10, 3, 0);
        var seeker = Add<WaypointsSeeker>("Seeker");
        seeker.waypoints = new List<Transform> { Point("SeekA", 16, 1), Point("SeekB", 24, 1) };
        seeker.target = new Vector3Reference { UseConstant = false, Variable = playerPosition };
        seeker.speed = 2;
        level.seeker = seeker.transform;
        // Seeker starts at (20, 3), midway in x between its waypoints at 16 and 24, with the
        // player position asset as its target.
        level.seeker.position = new Vector3(20, 3, 0);

        // The two worlds take opposite mask interactions: A's renderers show only outside sprite
        // masks and B's only inside them. Status lists all four renderers' settings.
        World("TileMap A", "backGA", SpriteMaskInteraction.VisibleOutsideMask);
        World("TileMap B", "backGB", SpriteMaskInteraction.VisibleInsideMask);
        level.crate = Box("Crate", new Vector3(2, 0, 0), new Vector2(1, 1), true);
        level.crate.gameObject.AddComponent<LayerController>();

        level.menu = Add<MenuManager>("Menu");
        level.menu.gameObject.AddComponent<SpriteRenderer>();
        level.menu.menuCanvasGroup = level.menu.gameObject.AddComponent<CanvasGroup>();
        level.menu.maskCanvasGroup = Add<CanvasGroup>("MaskCanvas");
        // The mask canvas starts hidden. Status prints it as mask= beside the menu group's alpha,
        // which keeps CanvasGroup's default of 1.
        level.menu.maskCanvasGroup.alpha = 0;
        Add<GameManager>("GameManager");
        return level;
    }

    /// <summary>
    /// `N [Horizontal=V] [Vertical=V] [BUTTON ...]` runs N frames holding those and releasing the
    /// rest; `send OBJECT METHOD [NUMBER]` sends that message, as a UI button or event would.
    /// </summary>
    public void Play(string line)
    {
        // Splitting drops repeated spaces. A blank line leaves no words and words[0] throws, so
        // callers must skip blank lines, as Program does.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words[0] == "send")
        {
            // With a number, the value goes as a boxed float and only one-parameter methods
            // accepting it are called; without one, only parameterless methods match. For example,
            // `send HealthBar Respawn` calls ImageFill's parameterless Respawn. Find skips
            // inactive objects, so the target must exist and be active.
            GameObject.Find(words[1]).SendMessage(words[2], words.Length > 3 ? float.Parse(words[3], CultureInfo.InvariantCulture) : null);
            return;
        }
        foreach (var axisName in new[] { "Horizontal", "Vertical" })
        {
            // An axis not named on the line is set to 0, so each line resets both axes: `10
            // Horizontal=1` sets Horizontal to 1 and Vertical to 0.
            var setting = words.FirstOrDefault(w => w.StartsWith(axisName + "="));
            Host.SetAxis(axisName, setting == null ? 0 : float.Parse(setting.Substring(axisName.Length + 1), CultureInfo.InvariantCulture));
        }
        foreach (var button in new[] { "Jump", "Fire1", "Mouse0" })
        {
            // Buttons missing from the line are released. One named on consecutive lines keeps its
            // first press frame rather than being pressed again.
            Host.SetButton(button, words.Contains(button));
        }
        // Frames run only after the inputs are set. A count of 0 or below runs nothing but still
        // leaves the inputs held, and a non-numeric first word throws FormatException.
        for (int i = int.Parse(words[0]); i > 0; i--)
        {
            Host.RunFrame();
        }
    }

    public string Status()
    {
        var body = player.GetComponent<Rigidbody2D>();
        // Looks only at scene objects, so the kept prefab never matches; an instantiated copy with
        // the tag does.
        var portal = GameObject.FindGameObjectWithTag("Portal");
        var animator = player.GetComponent<Animator>();
        // Four values in order: the tile renderers of worlds A and B, found two levels down, then
        // the first sprite of each background, its Sky layer.
        var worlds = new[] { "TileMap A", "TileMap B" }.Select(n => GameObject.Find(n).GetComponentInChildren<TilemapRenderer>().maskInteraction)
            .Concat(new[] { "backGA", "backGB" }.Select(n => GameObject.Find(n).GetComponentInChildren<SpriteRenderer>().maskInteraction));
        // Invariant culture keeps '.' as the decimal separator whatever the machine's locale.
        return string.Format(CultureInfo.InvariantCulture,
            "t={0:0.00} player {1} vel {2} ground={3} jumps={4} walking={5} flipX={6} alpha={7} control={8} | hp={9} bar={10:0.00} width={11} | camera {12} | " +
            "dialogue alpha={13:0.0} {14}: \"{15}\" | hazard={16:0} | patrol {17} seeker {18} | portal={19} | worlds {20} | animator walking={21} jumping={22} | menu={23:0.0} mask={24:0.0}",
            Time.time, Show(player.transform.position), Show(body.velocity), controller.Onground.Value, controller.count.Value, controller.Walking.Value,
            controller.sprite.flipX, controller.sprite.color.a, controller.enabled, hp.Value, healthBar.image.fillAmount, healthBar.image.rectTransform.sizeDelta.x,
            Show(cameraTransform.position), dialogue.dialogueCanvasGroup.alpha, dialogue.nameText.text, dialogue.dialogueText.text, hazard.eulerAngles.z,
            Show(patrol.position), Show(seeker.position), portal == null ? "none" : portal.transform.localScale.x.ToString(CultureInfo.InvariantCulture),
            string.Join(",", worlds), animator.GetBool("Walking"), animator.GetBool("Jumping"), menu.menuCanvasGroup.alpha, menu.maskCanvasGroup.alpha);
    }

    /// <summary>
    /// Two decimals per axis, for example (1.5, 0, -10) prints as (1.50,0.00,-10.00).
    /// </summary>
    static string Show(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.00},{1:0.00},{2:0.00})", v.x, v.y, v.z);

    static T Variable<T>() where T : ScriptableObject, new() => ScriptableObject.CreateInstance<T>();

    /// <summary>
    /// Each call makes a new object of that name holding the component, plus whatever its
    /// RequireComponent attributes add.
    /// </summary>
    static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Size is in local units; the collider's extent also follows the object's scale.
    /// </summary>
    static BoxCollider2D Box(string name, Vector3 position, Vector2 size, bool isTrigger)
    {
        var box = Add<BoxCollider2D>(name);
        box.transform.position = position;
        box.size = size;
        box.isTrigger = isTrigger;
        return box;
    }

    static Transform Point(string name, float x, float y)
    {
        var point = new GameObject(name).transform;
        point.position = new Vector3(x, y, 0);
        return point;
    }

    /// <summary>
    /// A world's TilemapRenderer is the first grandchild of its tile map object; its background is
    /// a parent of two sprites.
    /// </summary>
    static void World(string tileMap, string background, SpriteMaskInteraction interaction)
    {
        // The grid sits under a new root named after the tile map, which is what Status finds by
        // that name.
        var grid = new GameObject(tileMap + " Grid").transform;
        grid.SetParent(new GameObject(tileMap).transform);
        Add<TilemapRenderer>(tileMap + " Tiles").maskInteraction = interaction;
        // Find takes the first active object with that name, so tile map names must stay distinct
        // for this to reach the object just made.
        GameObject.Find(tileMap + " Tiles").transform.SetParent(grid);
        var back = new GameObject(background).transform;
        // Sky is added first, so it is the child Status reaches with GetComponentInChildren; the
        // background root has no renderer of its own.
        foreach (var part in new[] { " Sky", " Hills" })
        {
            var layer = Add<SpriteRenderer>(background + part);
            layer.maskInteraction = interaction;
            layer.transform.SetParent(back);
        }
    }
}
