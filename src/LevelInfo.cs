using UnityEngine;

/// <summary>
/// The level's starting health, read by the GUI.
/// </summary>
public class LevelInfo : MonoBehaviour
{
    public float health;
}
