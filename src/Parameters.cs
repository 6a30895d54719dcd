/*
 * Animator parameter entries: a name, a hash kept in a private unserialized field, and the bool or
 * float reference to write.
 */
using UnityEngine;

[System.Serializable]
public class Parameter
{
    private int parameterHash;
    public int hash{
        get{ return parameterHash;}
        set{ parameterHash = value;}
    }
    public string name = "";
}

[System.Serializable]
public class BoolParameter : Parameter
{
    public BoolReference Variable;
}

[System.Serializable]
public class FloatParameter : Parameter
{
    public FloatReference Variable;
}
