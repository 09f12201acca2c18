using UnityEngine;

/// <summary>
/// Empty class with no members; nothing in the shown code refers to it.
/// </summary>
public class HELP
{
}
