/*
 * A serializable bool that reads and writes either its own inline constant or a shared
 * BoolVariable asset, depending on UseConstant. It also converts implicitly to bool.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BoolReference
{
    public bool UseConstant = true;
    public bool ConstantValue;
    public BoolVariable Variable;

    public BoolReference()
    { }

    public BoolReference(bool value)
    {
        UseConstant = true;
        ConstantValue = value;
    }

    public bool Value
    {
        get { return UseConstant ? ConstantValue : Variable.Value; }
        set{
            if(UseConstant){
                ConstantValue = value;
                return;
            }
            // With UseConstant false, the write lands on the shared asset, so every reference to
            // that asset sees it.
            Variable.Value = value;
        }
    }

    public static implicit operator bool(BoolReference reference)
    {
        return reference.Value;
    }
}
