/*
 * A serializable float that reads and writes either its inline constant or a shared FloatVariable
 * asset, depending on UseConstant. It also converts implicitly to float for arithmetic.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FloatReference
{
    public bool UseConstant = true;
    public float ConstantValue;
    public FloatVariable Variable;

    public FloatReference()
    {

    }

    public FloatReference(float value)
    {
        UseConstant = true;
        ConstantValue = value;
    }

    public float Value
    {
        get{return UseConstant ? ConstantValue : Variable.Value;}
        set{
            if(UseConstant){
                ConstantValue=value;
                return;
            }
            Variable.Value = value;
        }
    }

    public static implicit operator float(FloatReference reference)
    {
        return reference.Value;
    }
}
