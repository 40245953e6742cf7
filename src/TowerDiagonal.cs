using UnityEngine;

public class TowerDiagonal : CombatTower
{
    protected override void Start()
    {
        base.Start();

    }
    protected override void Update()
    {
        UpdateStats();
        //Only perform each if tower is standing and combat is happening
        if (state == 1)
        {
            checkForNewEnemies();
            //See if any enemies have been killed or any new ones are alive. 
            checkForEmptyElementsInList();
            //Update the towers inRangeEnemy list to update distance calculations
            UpdateEnemyDistancesInEnemyDistanceList();
            //Update the towers inRangeEnemy list to see who is in range
            UpdateInRangeEnemies();
            //Check if enemies are in range and fire if they are
            CheckEnemiesInRangeAndFireIfInRange();
        }

    }

    protected override void CheckEnemiesInRangeAndFireIfInRange()
    {
        //Check for at least one enemy in range, has the reload Timer be met, and enough time since last shot
        if (inRangeEnemies.Count > 0 && Time.time - timeOfLastShot > shootDeley
            && allEnemies.Count > 0)
        {
            // Shots only go out while less than reloadDelay has passed since the last reload;
            // after that the tower idles for reloadLength before the timer restarts.
            if (Time.time - timeOfLastReload < reloadDelay)
            {
                // Index 0 is passed only to satisfy the signature; the diagonal shots never use
                // the target.
                fireProjectile(0);
            }
            else if (Time.time - timeOfLastReload > reloadDelay + reloadLength)
            {
                timeOfLastReload = Time.time;
            }

        }
    }
    /// <summary>
    /// The four shots share one timeOfLastShot, so the whole volley counts as a single shot for
    /// shootDeley.
    /// </summary>
    protected override void fireProjectile(int targetIndex)
    {
        //Fire one projectile in each of the four diagonal directions
        for (int angle = 0; angle < 360; angle += 90)
        {
            // Angles 45, 135, 225 and 315 degrees give the four diagonals on the XZ plane.
            setMissileStats(targetIndex, false, projectileSpeed, projectileStrength, angle + 45);
            timeOfLastShot = Time.time;
            shotSound.Play();

        }
    }
    protected override void setMissileStats(int tempTargetIndex, bool isTracking, float moveSpeed, int tDamage, float tAngle)
    {
        GameObject tempMissle = PoolerScript.currentPool.GetPooledObject();
        // An empty pool silently skips this shot.
        if (tempMissle == null) return;
        Projectile tempMissleScript = tempMissle.GetComponent<Projectile>();
        tempMissleScript.tracking = isTracking;
        tempMissleScript.transform.position = spawnPoint.transform.position;
        tempMissleScript.moveSpeed = moveSpeed;
        tempMissleScript.damage = tDamage;
        tempMissleScript.originalPosition = spawnPoint.transform.position;
        tempMissleScript.range = range;
        tempMissleScript.transform.rotation = Quaternion.identity;
        // Cos and sin of the angle give a unit vector on the ground plane; 45 degrees gives about
        // (0.707, 0, 0.707).
        tempMissleScript.direction = new Vector3(Mathf.Cos(Mathf.Deg2Rad * tAngle), 0, Mathf.Sin(Mathf.Deg2Rad * tAngle));
        tempMissle.SetActive(true);
    }
}
