using UnityEngine;

/// <summary>
/// Keeps a placed tower's x and z on the grid. It is turned on once the tower is placed.
/// </summary>
public class GridSnapper : MonoBehaviour
{
    public float gridSize = 1f;

    void Update()
    {
        Vector3 pos = this.transform.position;
        this.transform.position = new Vector3(Mathf.RoundToInt(pos.x / gridSize) * gridSize, pos.y, Mathf.RoundToInt(pos.z / gridSize) * gridSize);
    }
}
