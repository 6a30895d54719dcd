using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/ConfigInputs")]
public class ConfigInputs : ScriptableObject
{
    public Vector2Reference Axis;
    public List<Command> Commands;
}

[System.Serializable]
public class Command
{
    public string name;
    public BoolReference trigger;
    /// <summary>
    /// When keep is true it tracks the held button; when false, only the first physics step after
    /// it was pressed.
    /// </summary>
    public bool keep;
}
