/*
 * A serializable int that reads and writes either an inline constant or a shared IntVariable
 * asset. Unlike the other reference types, UseConstant defaults to false here, so a default-built
 * instance uses the asset.
 */
using UnityEngine;

[System.Serializable]
public class IntReference
{
    public bool UseConstant = false;
    public int ConstantValue;
    public IntVariable Variable;

    public IntReference()
    { }

    public IntReference(int value)
    {
        UseConstant = true;
        ConstantValue = value;
    }

    public int Value
    {
        get { return UseConstant ? ConstantValue : Variable.Value; }
        set{
            if(UseConstant){
                ConstantValue = value;
                return;
            }
            Variable.Value = value;
        }
    }

    public static implicit operator int(IntReference reference)
    {
        return reference.Value;
    }
}
