/*
 * A serializable Vector2 that reads and writes either its inline constant or a shared
 * Vector2Variable asset, depending on UseConstant. It converts implicitly to Vector2.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Vector2Reference
{
    public bool UseConstant = true;
    public Vector2 ConstantValue;
    public Vector2Variable Variable;

    public Vector2Reference()
    {

    }

    public Vector2Reference(Vector2 value)
    {
        UseConstant = true;
        ConstantValue = value;
    }

    public Vector2 Value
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

    public static implicit operator Vector2(Vector2Reference reference)
    {
        return reference.Value;
    }

    /// <summary>
    /// X and Y read one component from whichever source is active, without building the whole
    /// vector through Value.
    /// </summary>
    public float X{
        get{
            return UseConstant ? ConstantValue.x : Variable.Value.x;
        }
    }

    public float Y{
        get{
            return UseConstant ? ConstantValue.y : Variable.Value.y;
        }
    }
}
