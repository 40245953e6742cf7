using UnityEngine;

/// <summary>
/// Marks the tower the enemies attack and the towers draw their power from.
/// </summary>
public class TeslaTower : MonoBehaviour
{
}
