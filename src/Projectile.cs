using UnityEngine;

/// <summary>
/// A pooled shot. It flies along its direction, or after its target while tracking, hurts the
/// first living enemy it reaches and goes back to the pool; past its range it goes back too.
/// </summary>
public class Projectile : MonoBehaviour
{
    public bool tracking;
    public float moveSpeed;
    public int damage;
    public Vector3 originalPosition;
    public float range;
    public Vector3 direction;

    //how close counts as reaching an enemy
    public float hitRadius = 0.5f;

    Enemy target;

    public void setTarget(Enemy newTarget)
    {
        target = newTarget;
    }

    void Update()
    {
        if (tracking && target != null && !target.isDead)
        {
            direction = (target.transform.position - this.transform.position).normalized;
        }
        this.transform.position += direction * moveSpeed * Time.deltaTime;

        foreach (Enemy enemy in FindObjectsOfType<Enemy>())
        {
            if (!enemy.isDead && Vector3.Distance(enemy.transform.position, this.transform.position) <= hitRadius)
            {
                enemy.health -= damage;
                GUIScript.energy += enemy.pointValuePerShot;
                this.gameObject.SetActive(false);
                return;
            }
        }

        //out of range, back to the pool
        if (Vector3.Distance(this.transform.position, originalPosition) > range)
        {
            this.gameObject.SetActive(false);
        }
    }
}
