using UnityEngine;

public class UpdateInputs : MonoBehaviour
{
    public ConfigInputs Inputs;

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
        // Without keep, the value is true only on the frame the button went down.
        transition.Value = Input.GetButtonDown(name);
    }

    private void PressedAxis(Vector2Reference axis){
        // Raw axes skip smoothing, so keys give exactly -1, 0 or 1.
        axis.Value = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
    }
}
