using UnityEngine;

public class TowerSlow : CombatTower
{
    private float lastSwitch;
    private float bright = 0.3f;
    protected override void Start()
    {
        base.Start();
        lastSwitch = Time.time;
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
    /// Every frame each in-range enemy is slowed and each out-of-range enemy is sped up, so the
    /// slow lasts only while in range.
    /// </summary>
    protected override void CheckEnemiesInRangeAndFireIfInRange()
    {
        for (int i = 0; i<inRangeEnemies.Count; i++)
        {
            if (inRangeEnemies[i] != null)
            {
                inRangeEnemies[i].GetComponent<Enemy>().goSlow();
            }
        }
        for (int i = 0; i < EnemyDistances.Count; i++)
        {
            // EnemyDistances and allEnemies are indexed together and must stay the same length and
            // order.
            if(EnemyDistances[i] > range && allEnemies[i]!=null)
            {
                allEnemies[i].speedUp();
            }
        }

        if (inRangeEnemies.Count > 0)
        {
            // bright flips sign every 0.7 seconds, and only while something is in range.
            if(Time.time - lastSwitch > .7f)
            {
                bright = bright * -1f;
                lastSwitch = Time.time;
            }
        }


    }
    

}
