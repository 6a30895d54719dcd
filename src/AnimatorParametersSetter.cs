/*
 * Copies bool and float references into Animator parameters every frame. Each parameter name is
 * hashed once on enable, and Update then writes each reference's current value by that cached
 * hash.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatorParametersSetter : MonoBehaviour
{
    public Animator animator;
    public List<BoolParameter> boolParameters = new List<BoolParameter>();
    public List<FloatParameter> floatParameters = new List<FloatParameter>();

    void OnEnable()
    {
        // Entries added to the lists after this call keep a hash of zero until the component is
        // enabled again.
        GenerateHash();
    }

    void Update()
    {
        foreach (var boolParameter in boolParameters)
        {
            animator.SetBool(boolParameter.hash, boolParameter.Variable.Value);
        }

        foreach (var floatParameter in floatParameters)
        {
            animator.SetFloat(floatParameter.hash, floatParameter.Variable.Value);
        }
    }

    private void GenerateHash()
    {
        foreach (var boolParameter in boolParameters)
        {
            boolParameter.hash = Animator.StringToHash(boolParameter.name);
        }

        foreach (var floatParameter in floatParameters)
        {
            floatParameter.hash = Animator.StringToHash(floatParameter.name);
        }
    }
}
