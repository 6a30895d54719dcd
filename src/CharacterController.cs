/*
 * Drives a dynamic 2D body from shared references. Horizontal input sets speed and facing, and the
 * jump flag adds an upward force up to Jumps times before a grounded reset. Each jump needs
 * releaseButton set and more than elapsed seconds since the last accepted press.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class CharacterController : MonoBehaviour
{
    public Vector2Reference Velocity;
    public BoolReference Walking;
    public FloatReference SpeedWalking;
    public BoolReference Jumping;
    public FloatReference ForceJump;
    public BoolReference Onground;
    public IntReference Jumps;
    public IntReference count;
    private bool jumped = false;
    private float lastPressTime = 0;
    public float elapsed;
    /// <summary>
    /// Cleared on every accepted press. It is set again on release after a jump, or when grounded
    /// with jump up, so a held button doesn't chain jumps.
    /// </summary>
    public bool releaseButton;
    public BoolReference right;

    private Rigidbody2D rigidbody;
    public SpriteRenderer sprite;
    public bool changeFlipX;
    /// <summary>
    /// Dead zone: horizontal speeds smaller than this in magnitude count as standing still.
    /// </summary>
    public float radio;

    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
        rigidbody.bodyType = RigidbodyType2D.Dynamic;
        Walking.Value = false;
        Jumping.Value = false;
        count.Value = 0;
        jumped = false;
        lastPressTime = 0;
        releaseButton = true;
    }

    void FixedUpdate()
    {
        var x = SpeedWalking * Velocity.Value.x;
       
        // Example: SpeedWalking 5 and axis 0.01 give x 0.05; with radio 0.1 that becomes 0 and
        // Walking false.
        if (x > -radio && x < radio){
            x = 0;
            Walking.Value = false;
        }
        else
        {
            Walking.Value = true;
            if(Velocity.X > 0 ){
                right.Value = true;
            } else if ( Velocity.X < 0){
                right.Value = false;
            }
            
            if (sprite != null)
            {
                // flipX is true when the facing equals changeFlipX, so changeFlipX picks which way
                // the unflipped art faces.
                sprite.flipX = right.Value == changeFlipX;
            }
        }
        // Only x is replaced; vertical speed from gravity and jumps is kept.
        rigidbody.velocity = new Vector2(x, rigidbody.velocity.y);

        if (Onground.Value && !Jumping.Value)
        {
            count.Value = 0;
            releaseButton = true;
        }

        if (Jumping.Value && releaseButton && (Time.time - lastPressTime) > elapsed)
        {
            lastPressTime = Time.time;
            releaseButton = false;

            if (count.Value < Jumps.Value)
            {
                jumped = true;
                // Zeroing vertical speed first makes each jump, including air jumps, start from
                // the same upward speed.
                rigidbody.velocity = new Vector2(rigidbody.velocity.x, 0);
                rigidbody.AddForce(Vector2.up * ForceJump.Value);
                count.Value = count.Value + 1;
                Onground.Value = false;
            }
        }
        else if (!Jumping.Value && jumped)
        {
            // Releasing the button after a jump zeroes any rising speed, so a short press gives a
            // short jump.
            rigidbody.velocity = new Vector2(rigidbody.velocity.x, Mathf.Min(rigidbody.velocity.y, 0));
            jumped = false;
            releaseButton = true;
        }

    }
}
