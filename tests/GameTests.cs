/*
 * Plays the example level through Level.Play lines and checks the game by its shared values,
 * components and positions. Each test class derives from LevelTests, whose constructor clears the
 * static scene and builds a fresh level, so every test starts from the same state. A line holds a
 * frame count followed by held buttons and axis values, or "send" with an object, a method and an
 * argument. Held inputs last only for their line's frames: a later plain count releases them, as
 * the jump-cut test shows.
 */
using Game.UI;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

// The tests share the stand-in's one static scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's level through its typed input lines.
/// </summary>
public abstract class LevelTests
{
    protected Level level;

    protected LevelTests()
    {
        // ClearScene must run before Build, or objects left from an earlier test would stay in the
        // static scene and tag lookups could find them.
        Host.ClearScene();
        level = Level.Build();
    }

    protected void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            level.Play(line);
        }
    }

    protected Vector3 PlayerPosition => level.player.transform.position;
    protected Rigidbody2D Body => level.player.GetComponent<Rigidbody2D>();
}

/// <summary>
/// One test for each thing the game does.
/// </summary>
public class GameTests : LevelTests
{

    [Fact]
    public void WalkMovesAtSpeedWalkingAndFacesTheWay()
    {
        // At 0.02 s a frame (the TimeScale check in the hazard test implies it) and the Speed of 5
        // that the animator test reads, 40 frames give 40 × 0.02 × 5 = 4.0 units.
        Play("40 Horizontal=1");
        Assert.Equal(4.0, PlayerPosition.x, 2);
        Assert.True(level.controller.Walking.Value);
        Assert.False(level.controller.sprite.flipX);
        Play("1 Horizontal=-1");
        Assert.True(level.controller.sprite.flipX);
        Play("30");
        float x = PlayerPosition.x;
        // An axis of 0.01 counts as no input: the player neither moves nor walks, and keeps facing
        // left from the last move.
        Play("20 Horizontal=0.01");
        Assert.Equal(x, PlayerPosition.x);
        Assert.False(level.controller.Walking.Value);
        Assert.True(level.controller.sprite.flipX);
    }

    [Fact]
    public void JumpRisesAndFallsBackToTheGround()
    {
        Play("5", "1 Jump");
        Assert.Equal(1, level.controller.count.Value);
        Assert.True(Body.velocity.y > 7);
        // Holding Jump keeps the rise going past y 1; the release in the next line lets the player
        // land at 0, which resets the count.
        Play("10 Jump");
        Assert.True(PlayerPosition.y > 1);
        Play("80");
        Assert.Equal(0.0, PlayerPosition.y, 3);
        Assert.True(level.controller.Onground.Value);
        Assert.Equal(0, level.controller.count.Value);
    }

    [Fact]
    public void CameraFollowsThePlayerWithinTheLevelBox()
    {
        Play("20 Horizontal=1", "1");
        Assert.Equal(PlayerPosition.x, level.cameraTransform.position.x);
        Assert.Equal(-10, level.cameraTransform.position.z);
        // Placing the player far outside shows the clamp: the camera stops at x 50 and y 10.
        level.player.transform.position = new Vector3(80, 30, 0);
        Play("1");
        Assert.Equal(50, level.cameraTransform.position.x);
        Assert.Equal(10, level.cameraTransform.position.y);
    }

    [Fact]
    public void DialogueFreezesThePlayerAndShowsEachSentence()
    {
        Play("80 Horizontal=1");
        Assert.False(level.controller.enabled);
        Assert.Equal("Guide", level.dialogue.nameText.text);
        Play("30");
        Assert.Equal("Welcome, traveller.", level.dialogue.dialogueText.text);
        Assert.Equal(1, level.dialogue.dialogueCanvasGroup.alpha);
        // Each send shows the next sentence; after the last one the panel fades to alpha 0 and the
        // controller is enabled again.
        Play("send DialogueManager DisplayNextSentence", "30");
        Assert.Equal("Fire1 opens a portal.", level.dialogue.dialogueText.text);
        Play("send DialogueManager DisplayNextSentence", "30");
        Assert.Equal(0, level.dialogue.dialogueCanvasGroup.alpha);
        Assert.True(level.controller.enabled);
    }

    [Fact]
    public void HazardDamagesOncePerIntangibleWindowAndFlickers()
    {
        // One hit costs 25 (100 to 75, later 50) and halves the sprite alpha while the player is
        // intangible.
        Play("60 Horizontal=-1", "2");
        Assert.Equal(75, level.hp.Value);
        Assert.Equal(0.5, level.controller.sprite.color.a, 3);
        // These 40 frames fall inside the intangible window, so hp holds at 75 and alpha is back
        // to 1; the next 20 frames pass the window and the second hit lands.
        Play("40");
        Assert.Equal(75, level.hp.Value);
        Assert.Equal(1, level.controller.sprite.color.a);
        Play("20");
        Assert.Equal(50, level.hp.Value);
        Play("send characterGGJ Recover 10");
        Assert.Equal(60, level.hp.Value);
        // A 25-point hit from 10 takes hp below zero, and within the 60 frames hp is back at 100.
        level.hp.Value = 10;
        Play("60");
        Assert.Equal(100, level.hp.Value);
        // At scale 0.5 one frame adds 0.01 to Time.time, so an unscaled frame is 0.02 s.
        Play("send characterGGJ TimeScale 0.5");
        float time = Time.time;
        Play("1");
        Assert.Equal(time + 0.01, Time.time, 4);
    }

    [Fact]
    public void HealthBarFillsByHpAndSizesByCurrentMax()
    {
        Play("1");
        level.hp.Value = 40;
        Play("1");
        // Fill is hp over the max: 40 / 100 = 0.4; with currentMax 50 the same 40 gives 0.8.
        Assert.Equal(0.4, level.healthBar.image.fillAmount, 3);
        Assert.Equal(200, level.healthBar.image.rectTransform.sizeDelta.x);
        // The bar's width follows currentMax (200 for 100, 100 for 50), and the health bar's own
        // rect is ten wider at 110.
        level.healthBar.currentMax.Value = 50;
        Play("1");
        Assert.Equal(0.8, level.healthBar.image.fillAmount, 3);
        Assert.Equal(100, level.healthBar.image.rectTransform.sizeDelta.x);
        Assert.Equal(110, level.healthBar.GetComponent<RectTransform>().sizeDelta.x);
        level.hp.Value = 10;
        // hp 100 over currentMax 50 would give 2, so the fill of 1 shows it is clamped.
        Play("send HealthBar Respawn", "1");
        Assert.Equal(100, level.hp.Value);
        Assert.Equal(1, level.healthBar.image.fillAmount);
    }

    [Fact]
    public void PortalGrowsThenShrinksAndGoes()
    {
        // After 67 frames the portal has grown to a scale of 455 under the player; 100 frames
        // later it is gone and Fire1 can make a new one.
        Play("1 Fire1", "66");
        Assert.Equal(455, GameObject.FindGameObjectWithTag("Portal").transform.localScale.x);
        Assert.Same(level.player.transform, GameObject.FindGameObjectWithTag("Portal").transform.parent);
        Play("100");
        Assert.Null(GameObject.FindGameObjectWithTag("Portal"));
        Play("1 Fire1");
        Assert.NotNull(GameObject.FindGameObjectWithTag("Portal"));
    }

    [Fact]
    public void CrateTurnsSolidWhileItTouchesThePortal()
    {
        Play("1 Fire1", "50");
        Assert.False(level.crate.isTrigger);
        Play("100");
        Assert.True(level.crate.isTrigger);
    }

    [Fact]
    public void PatrolLoopsItsWaypoints()
    {
        Play("90");
        Assert.True(level.patrol.position.x > 13.5);
        Play("100");
        Assert.True(level.patrol.position.x < 11);
    }

    [Fact]
    public void SeekerHeadsForTheBestWaypointThenForThePlayer()
    {
        Play("50");
        Assert.Equal(PlayerPosition, ((Vector3Reference)level.seeker.GetComponent<WaypointsSeeker>().target).Value);
        Assert.True(level.seeker.position.x < 20 && level.seeker.position.y < 3);
        Play("200");
        Assert.True(level.seeker.position.x < 14 && level.seeker.position.y < 1);
    }

    [Fact]
    public void AnimatorGetsTheSharedValues()
    {
        Play("5 Horizontal=1");
        var animator = level.player.GetComponent<Animator>();
        Assert.True(animator.GetBool("Walking"));
        Assert.False(animator.GetBool("Jumping"));
        Assert.Equal(5, animator.GetFloat("Speed"));
    }

    [Fact]
    public void MenuFadesAndTheMaskShowsForTwoSeconds()
    {
        Play("30");
        Assert.Equal(1, level.menu.maskCanvasGroup.alpha);
        Play("send Menu Fade", "25");
        Assert.Equal(0, level.menu.menuCanvasGroup.alpha);
        Play("60");
        Assert.Equal(1, level.menu.maskCanvasGroup.alpha);
        Play("40");
        Assert.Equal(0, level.menu.maskCanvasGroup.alpha);
    }

    [Fact]
    public void RotatorTurnsAtMinus85DegreesASecond()
    {
        // 50 frames × 0.02 s × −85° per second = −85°, which eulerAngles reports within 0–360 as
        // 275.
        Play("50");
        Assert.Equal(275, level.hazard.eulerAngles.z, 1);
    }

    [Fact]
    public void ReferencesUseTheConstantOrTheSharedVariable()
    {
        // first and second share one FloatVariable: writing 7 through first and then applying −2
        // leaves 5 for second, while constant keeps its own 4 though it holds the same variable.
        var shared = ScriptableObject.CreateInstance<FloatVariable>();
        var first = new FloatReference { UseConstant = false, Variable = shared };
        var second = new FloatReference { UseConstant = false, Variable = shared };
        var constant = new FloatReference(3) { Variable = shared };
        first.Value = 7;
        constant.Value = 4;
        shared.ApplyChange(-2);
        Assert.Equal(5, second.Value);
        Assert.Equal(4, constant.Value);
        var counter = ScriptableObject.CreateInstance<IntVariable>();
        // Given only a Variable, an IntReference writes through to it, so it does not use its
        // constant by default.
        new IntReference { Variable = counter }.Value = 3;
        Assert.Equal(3, counter.Value);
    }
}

/// <summary>
/// The rules that the game rests on.
/// </summary>
public class RuleTests : LevelTests
{
    [Fact]
    public void JumpIsCutOnReleaseLimitedInTheAirAndResetOnLanding()
    {
        // Releasing Jump after three frames cuts the upward speed to zero or less at once, with
        // one jump counted.
        Play("5", "3 Jump", "1");
        Assert.True(Body.velocity.y <= 0);
        Assert.Equal(1, level.controller.count.Value);
        // A second jump in the air makes the count 2; a third press, even held for 200 frames,
        // adds none, and the count resets on the frame after landing.
        Play("5 Jump", "1", "5 Jump");
        Assert.Equal(2, level.controller.count.Value);
        Assert.True(Body.velocity.y < 0);
        Play("200 Jump");
        Assert.Equal(2, level.controller.count.Value);
        Play("1");
        Assert.Equal(0, level.controller.count.Value);
    }

    [Fact]
    public void DialogueFiresOnlyOnce()
    {
        // Once the dialogue is read to its end, walking back through the trigger leaves the
        // controller enabled and the last sentence in place.
        Play("80 Horizontal=1", "send DialogueManager DisplayNextSentence", "send DialogueManager DisplayNextSentence", "10");
        Play("40 Horizontal=-1", "60 Horizontal=1");
        Assert.True(level.controller.enabled);
        Assert.Equal("Fire1 opens a portal.", level.dialogue.dialogueText.text);
        Assert.Equal(0, level.dialogue.dialogueCanvasGroup.alpha);
    }

    [Fact]
    public void OnlyOnePortalAtATimeAndHoldingTheMouseSwapsTheWorlds()
    {
        // The second Fire1 leaves one MaskController on the portal and one under the player, so no
        // second portal is made.
        Play("1 Fire1", "5", "1 Fire1", "1");
        Assert.Single(GameObject.FindGameObjectWithTag("Portal").GetComponentsInChildren<MaskController>());
        Assert.Single(level.player.GetComponentsInChildren<MaskController>());
        Play("70 Mouse0", "60");
        Assert.Null(GameObject.FindGameObjectWithTag("Portal"));
        Assert.Equal(SpriteMaskInteraction.VisibleInsideMask, GameObject.Find("TileMap A").GetComponentInChildren<TilemapRenderer>().maskInteraction);
        Assert.Equal(SpriteMaskInteraction.VisibleOutsideMask, GameObject.Find("TileMap B").GetComponentInChildren<TilemapRenderer>().maskInteraction);
        Assert.Equal(SpriteMaskInteraction.VisibleInsideMask, GameObject.Find("backGA").GetComponentInChildren<SpriteRenderer>().maskInteraction);
        Assert.Equal(SpriteMaskInteraction.VisibleOutsideMask, GameObject.Find("backGB").GetComponentInChildren<SpriteRenderer>().maskInteraction);
    }
}
