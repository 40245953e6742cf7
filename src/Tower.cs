using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every tower: the maths that turn a tower's place on the map into its power, its range
/// and the ring of range nodes around it.
/// </summary>
public class Tower : MonoBehaviour
{
    /// <summary>
    /// stores the distance between this tower and the object given
    /// </summary>
    protected void calcTowerDistance(GameObject other, ref float distance)
    {
        distance = Vector3.Distance(this.transform.position, other.transform.position);
    }

    /// <summary>
    /// power falls as the tower gets farther from the tesla tower
    /// </summary>
    protected void calculatePower(ref float power, int numerator, float distance)
    {
        power = numerator / distance;
    }

    /// <summary>
    /// range is the power times the modifier
    /// </summary>
    protected void UpdateRange(float power, float modifier, ref float range)
    {
        range = power * modifier;
    }

    /// <summary>
    /// stands the range nodes evenly on a circle of the given radius around this tower
    /// </summary>
    protected void UpdateDiskAOE(float radius, GameObject[] nodes)
    {
        for (int i = 0; i < nodes.Length; i++)
        {
            float angle = Mathf.Deg2Rad * (360f * i / nodes.Length);
            nodes[i].transform.position = this.transform.position + new Vector3(radius * Mathf.Cos(angle), 0, radius * Mathf.Sin(angle));
        }
    }

    /// <summary>
    /// stores the distance between this tower and the object given at the index of the list
    /// </summary>
    protected void calcEnemyDistance(GameObject other, List<float> distances, int index)
    {
        distances[index] = Vector3.Distance(this.transform.position, other.transform.position);
    }
}
