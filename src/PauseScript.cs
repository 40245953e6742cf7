using UnityEngine;

/// <summary>
/// Holds whether the game is over, shared by the GUI, the camera and the revive button.
/// </summary>
public class PauseScript : MonoBehaviour
{
    public static bool isGameOver;
}
