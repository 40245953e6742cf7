using UnityEngine;

public class TowerStraight : CombatTower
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

    /// <summary>
    /// The shot cooldown is checked inside fireProjectile, so this only gates on having a target.
    /// </summary>
    protected override void CheckEnemiesInRangeAndFireIfInRange()
    {
        //If there are enemies in range, try to fire
        if (inRangeEnemies.Count > 0)
        {
            //Launch the projectile straight ahead
            fireProjectile();
        }
    }
    protected override void fireProjectile()
    {
        // The cooldown must be measured against the last shot time, which is set only when a shot
        // actually goes out.
        if (Time.time - timeOfLastShot > shootDeley)
        {
            setMissileStats(projectileSpeed, projectileStrength);
            timeOfLastShot = Time.time;
            shotSound.Play();
            
        }
    }
    /// <summary>
    /// Only speed and damage are passed because the shot always travels along the tower's forward
    /// vector.
    /// </summary>
    protected override void setMissileStats(float moveSpeed, int tDamage)
    {
        GameObject tempMissle = PoolerScript.currentPool.GetPooledObject();
        if (tempMissle == null) return;
        Projectile tempMissleScript = tempMissle.GetComponent<Projectile>();
        // The shot travels along the tower's facing at the moment of firing, not toward any enemy.
        tempMissleScript.direction = gameObject.transform.forward;
        tempMissleScript.transform.position = spawnPoint.transform.position;
        tempMissleScript.moveSpeed = moveSpeed;
        tempMissleScript.damage = tDamage;
        // Range is measured from the tower's position, not from the spawn point.
        tempMissleScript.originalPosition = gameObject.transform.position;
        tempMissleScript.range = range;
        tempMissleScript.tracking = false;
        tempMissleScript.transform.rotation = Quaternion.identity;
        tempMissle.SetActive(true);
    }
}
