using UnityEngine;
using Xunit;

// The tests share the stand-in's one static scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests()
    {
        Host.ClearScene();
    }

    [Fact]
    public void Walk()
    {
        var player = new GameObject("characterGGJ");
        var inputs = ScriptableObject.CreateInstance<ConfigInputs>();
        inputs.Axis = new Vector2Reference { UseConstant = false, Variable = ScriptableObject.CreateInstance<Vector2Variable>() };
        inputs.Commands = new System.Collections.Generic.List<Command>();
        player.AddComponent<UpdateInputs>().Inputs = inputs;
        var controller = player.AddComponent<CharacterController>();
        controller.Velocity = inputs.Axis;
        controller.Walking = new BoolReference();
        controller.SpeedWalking = new FloatReference(5);
        controller.Jumping = new BoolReference();
        controller.ForceJump = new FloatReference(400);
        controller.Onground = new BoolReference();
        controller.Jumps = new IntReference(2);
        controller.count = new IntReference(0);
        controller.right = new BoolReference();
        controller.radio = 0.5f;
        var body = player.GetComponent<Rigidbody2D>();

        Host.SetAxis("Horizontal", 1);
        Host.RunFrame();
        Host.RunFrame();
        Assert.Equal(5, body.velocity.x);
        Assert.True(controller.Walking.Value);
        Assert.True(controller.right.Value);

        Host.SetAxis("Horizontal", 0.05f);
        Host.RunFrame();
        Assert.Equal(0, body.velocity.x);
        Assert.False(controller.Walking.Value);
    }
}
