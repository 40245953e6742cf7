using UnityEngine;

public class TowerTracking : CombatTower
{
    int target;
    protected override void Start()
    {
        tempTarget = 0;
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
        //If there are enemies in range, target the one with the lowest health
        if (inRangeEnemies.Count > 0)
        {
            // 1000 acts as the ceiling; if no enemy is below it, the first enemy is the target.
            lowestHealth = 1000f;
            target = 0;
            for(int i =0; i < inRangeEnemies.Count; i++)
            {
                // Strict less-than keeps the first enemy when health is tied.
                if(inRangeEnemies[i].getHealth()<lowestHealth)
                {
                    target = i;
                    lowestHealth = inRangeEnemies[i].getHealth();
                }
            }
            fireProjectile(target);
        }
    }
    protected override void fireProjectile(int targetIndex)
    {
        if (Time.time - timeOfLastShot > shootDeley)
        {
            setMissileStats(targetIndex, true, projectileSpeed, projectileStrength);
            timeOfLastShot = Time.time;
            shotSound.Play();
        }
    }
    protected override void setMissileStats(int tempTargetIndex, bool isTracking, float moveSpeed, int tDamage)
    {
        GameObject tempMissle = PoolerScript.currentPool.GetPooledObject();
        if (tempMissle == null) return;
        Projectile tempMissleScript = tempMissle.GetComponent<Projectile>();

        // The target must be set before activation so the projectile has a target from its first
        // frame.
        tempMissleScript.setTarget(inRangeEnemies[tempTargetIndex]);
        tempMissleScript.tracking = isTracking;
        tempMissleScript.transform.position = spawnPoint.transform.position;
        tempMissleScript.moveSpeed = moveSpeed;
        tempMissleScript.damage = tDamage;
        tempMissleScript.originalPosition = gameObject.transform.position;
        tempMissleScript.range = range;
        tempMissle.SetActive(true);
    }
}
