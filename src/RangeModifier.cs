using UnityEngine;

/// <summary>
/// Placed in a level to give every tower a different range modifier.
/// </summary>
public class RangeModifier : MonoBehaviour
{
    public float newRange;
}
