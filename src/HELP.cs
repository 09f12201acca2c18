using UnityEngine;

/// <summary>
/// Empty class with no members; nothing refers to it.
/// </summary>
public class HELP
{
}
