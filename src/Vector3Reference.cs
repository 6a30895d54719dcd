/*
 * A serializable Vector3 that reads and writes either its inline constant or a shared
 * Vector3Variable asset, depending on UseConstant. It converts implicitly to Vector3.
 */
using UnityEngine;

[System.Serializable]
public class Vector3Reference
{
    public bool UseConstant = true;
    public Vector3 ConstantValue;
    public Vector3Variable Variable;

    public Vector3Reference()
    {

    }

    public Vector3Reference(Vector3 value)
    {
        UseConstant = true;
        ConstantValue = value;
    }

    public Vector3 Value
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

    public static implicit operator Vector3(Vector3Reference reference)
    {
        return reference.Value;
    }

    /// <summary>
    /// X and Y read one component from the active source; z is only available through Value.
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
