using UnityEngine;

/// <summary>
/// An enemy walks its path toward the tesla tower. At the end of the path it strikes the tower and
/// dies; it also dies when its health runs out.
/// </summary>
public class Enemy : MonoBehaviour
{
    public int health;
    public float moveSpeed;
    public float maxSpeed;
    public float slowSpeed;
    public float attackPower;
    public Vector3[] enemyPath;
    public bool goingSlow;
    public int pointValuePerShot;

    //used as a unique id for the towers' in-range lists
    public float creationTime;
    public bool isDead;

    //how far along the path we are
    float distance;
    float pathLength;

    void Start()
    {
        creationTime = Time.time;
        pathLength = iTween.PathLength(enemyPath);
    }

    void Update()
    {
        if (health <= 0)
        {
            Die();
            return;
        }

        distance += moveSpeed * Time.deltaTime;

        //reached the tesla tower: strike it and die there
        if (distance >= pathLength)
        {
            iTween.PutOnPath(this.gameObject, enemyPath, 1);
            FindObjectOfType<GUIScript>().health -= attackPower;
            Die();
            return;
        }
        iTween.PutOnPath(this.gameObject, enemyPath, distance / pathLength);
    }

    public void goSlow()
    {
        moveSpeed = slowSpeed;
        goingSlow = true;
    }

    public void speedUp()
    {
        moveSpeed = maxSpeed;
        goingSlow = false;
    }

    public int getHealth()
    {
        return health;
    }

    void Die()
    {
        isDead = true;
        GUIScript.numberOfDeadEnemies++;
        Destroy(this.gameObject);
    }
}
