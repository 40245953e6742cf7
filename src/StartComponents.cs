using UnityEngine;

/// <summary>
/// Marks the objects shown before play starts; the spawn manager hides them.
/// </summary>
public class StartComponents : MonoBehaviour
{
}
