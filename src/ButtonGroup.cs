using UnityEngine;

/// <summary>
/// Marks a group of menu buttons; it has no members of its own.
/// </summary>
public class ButtonGroup : MonoBehaviour
{
}
