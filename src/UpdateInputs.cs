using System.Collections.Generic;
using UnityEngine;

public class UpdateInputs : MonoBehaviour
{
    public ConfigInputs Inputs;
    // Button presses seen in a frame and not yet handed to a physics step.
    private HashSet<string> pressed = new HashSet<string>();

    void Update()
    {
        foreach(var command in Inputs.Commands){
            if(Input.GetButtonDown(command.name)){
                pressed.Add(command.name);
            }
        }
    }

    void FixedUpdate()
    {
        PressedAxis(Inputs.Axis);
        foreach(var command in Inputs.Commands){
            PressedButton(command.name,command.keep, command.trigger);
        }
    }

    private void PressedButton(string name, bool keep, BoolReference transition){
        if(keep){
            transition.Value = Input.GetButton(name);
            return;
        }
        // Without keep, the value is true only on the physics step after the button went down.
        transition.Value = pressed.Remove(name);
    }

    private void PressedAxis(Vector2Reference axis){
        // Raw axes skip smoothing, so keys give exactly -1, 0 or 1.
        axis.Value = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
    }
}
