using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The combat tower script is the base abstract class for each of our
/// three combat towers.  It contains sections for determining power level,
/// calculating all information necessary to determine which enemies are
/// in range to shoot at, and a few other necessary tidbits of information.
/// </summary>
public class CombatTower : Tower 
{
    #region Fields
    //restrict the type of  tower that this can be...
    #region Tower "Type"
    
    public int towerID; //0 - null,
                        //1 - snap, 
                        //2 - artillery
                        //3 - tesla tower

    #endregion

    #region Other


    //used in power calculations
    protected float powerLevel;

    //our tower's range - dictated by rangeDiskScale
    protected float range;

    //limit aoe for the artillery tower
    public int aoeEnemyLimit;

    public float projectileSpeed;

    //weapon damage for artillery and snap-towers
    public int projectileStrength;

    //0 - null
    //1 - setting up
    //2 - moved + setup
    //3 - placed
    public int state;

    //sound when tower shoots
    public AudioSource shotSound;

    //induces more linear power climb as tesla becomes farther
    public float distanceBetweenThisAndTeslaTower;

    //you know it baby
    public int energyBonus;


    //time @ last shot and last reload
    public float timeOfLastShot;
    /// <summary>
    /// Start sets both to zero, overriding any inspector values.
    /// </summary>
    public float timeOfLastReload;

    //current target
    public int tempTarget;
    #endregion

    #region Transform Info

    /// <summary>
    /// Point from which missles will be
    /// launched from for each tower
    /// </summary>
    protected Transform spawnPoint;

    #endregion

    #region Target Arrays

    /// <summary>
    /// Used only for the snap tower
    /// </summary>
    public Vector3[] attackDirections;

    /// <summary>
    /// rate at which this tower can fire it's projectile
    /// </summary>
    public float attackSpeed;

    /// <summary>
    /// Our prefab to be shot out
    /// </summary>
    public Projectile projectile;
    #endregion

    #region Targeting Lists & Stuff

    /// <summary>
    /// List of enemies within our power/range
    /// </summary>
    public List<Enemy> inRangeEnemies;

    /// <summary>
    /// distance between this tower and all enemies
    /// </summary>
    public List<float> EnemyDistances;

    /// <summary>
    /// a list of all enemies on the map
    /// </summary>
    public List<Enemy> allEnemies;

    /// <summary>
    /// List of towers within our power/range
    /// </summary>
    public List<CombatTower> inRangeTowers;

    /// <summary>
    /// distance between this tower and all towers
    /// </summary>
    public List<float> towerDistances;

    /// <summary>
    /// a list of all combat towers on the map
    /// </summary>
    public List<CombatTower> allTowers;

    /// <summary>
    /// reference for keeping track of distance
    /// </summary>
    public GameObject teslaTower;
    #endregion

    #region Range Nodes

    /// <summary>
    /// array of visual nodes for range radius
    /// </summary>
    public GameObject[] nodes;

    #endregion
    #endregion
    #region Tweaking helpers -  use lowestHealth to priortise enemies in powerLevel


    /// <summary>
    /// float value used only for 
    /// tower derived classes that
    /// target enemies with lowest health
    /// </summary>
    public float lowestHealth = 1000.0f;



    //used for adjusting weights for calculating tower power level
    public int powerNumberator = 10; //this can be atlered to provide higher tower power over time


    //these two are purely for testing purposes
    //can/should be altered while testing to increase speeds of things and stuff
    public float rangeModifier = 2.0f; //this can be altered with range boost power-ups to give towers greater range
    public float shootDeley = 0.5f; //this can be atlered with an energy boost to provide greater rate of shot

    //intervals for shooting + reloading
    #region Shooting/Reloading
    public float reloadDelay = 0.3f;
    public float reloadLength = 1.0f;
    #endregion

    //used as a unique id for checking in-range lists
    public float creationTime;

    #endregion

    #region Abstract/Virtual Methods


    /// <summary>
    /// do the math to tell what enemies are in range and fire at them
    /// </summary>
    protected virtual void CheckEnemiesInRangeAndFireIfInRange()
    {
        //abstract - implement in child class
    }

    /// <summary>
    /// implemented in snap tower, fires a projectile with a directional vector
    /// </summary>
    /// <param name="targetIndex"></param>
    protected virtual void fireProjectile(int targetIndex)
    {

    }

    /// <summary>
    /// implemented in artillery and tesla towers, fire a straight projectile
    /// </summary>
    protected virtual void fireProjectile()
    {

    }

    /// <summary>
    /// abstract-ish: implemented in each combat, since our missles all work off the same script
    /// </summary>
    /// <param name="tempTargetIndex"> our target </param>
    /// <param name="isTracking"> does it track? </param>
    /// <param name="moveSpeed"> how fast does it go</param>
    /// <param name="tDamage"> how much does it do </param>
    protected virtual void setMissileStats(int tempTargetIndex, bool isTracking, float moveSpeed, int tDamage)
    {

    }

    /// <summary>
    /// same as above, but with an attack angle, only implemented in tesla tower
    /// </summary>
    /// <param name="tempTargetIndex"> our target </param>
    /// <param name="isTracking"> does it track? </param>
    /// <param name="moveSpeed"> how fast does it go</param>
    /// <param name="tDamage"> how much does it do </param>
    /// <param name="tAngle"> what angle does it shoot at - angle that the chain connects w/ the target</param>
    protected virtual void setMissileStats(int tempTargetIndex, bool isTracking, float moveSpeed, int tDamage, float tAngle)
    {

    }

    /// <summary>
    /// overloaded takes less params, for when we don't have a target yet (i.e. snap-tower's angled shot)
    /// </summary>
    /// <param name="moveSpeed">our missile's move speed</param>
    /// <param name="tDamage">missile damage</param>
    protected virtual void setMissileStats(float moveSpeed, int tDamage)
    {

    }
    #endregion

    #region Unity Methods
	
	/// <summary>
	/// Initialize our variables
	/// </summary>
	protected virtual void Start () 
    {
        //our first shot can happen immediately
        this.timeOfLastShot = 0.0f;

        //not reloading
        this.timeOfLastReload = 0.0f;
        
        
        //find our reference objects
        teslaTower = FindObjectOfType<TeslaTower>().gameObject;
        // This requires a TeslaTower in the scene, or the call on its result throws.
        // transform.Find only looks at direct children named spawnPoint and yields null if there
        // is none.
        this.spawnPoint = this.gameObject.transform.Find("spawnPoint");
        
        //check if there's a range modifier in the level
        if (FindObjectOfType<RangeModifier>() != null)
        {
            //find it
            RangeModifier rangeMod = FindObjectOfType<RangeModifier>();

            //if you found it, use it to set our new range
            this.rangeModifier = rangeMod.newRange;
        }
	}

    /// <summary>
    /// this is abstract, all our towers do something different, or mostly the same, but different enough that
    /// I didn't want to try and cram it all into this base class
    /// </summary>
    protected virtual void Update()
    {

    }

    #endregion

    #region Custom Methods

    /// <summary>
    /// updates both power level and range radius of this tower
    /// </summary>
    protected void UpdateStats()
    {
        //calculate the tower's distance from the tesla tower
        calcTowerDistance(teslaTower, ref distanceBetweenThisAndTeslaTower);
        
        //update tower's power level
        calculatePower(ref powerLevel, powerNumberator, distanceBetweenThisAndTeslaTower);

        //update tower's range
        UpdateRange(powerLevel, rangeModifier + energyBonus, ref range);

        //update information for range constraints prefab
        UpdateDiskAOE(range, nodes);
    }

    /// <summary>
    /// updates the list of enemies that are within this tower's attack range
    /// </summary>
    protected void UpdateInRangeEnemies()
    {
        // This loops over EnemyDistances.Count, so allEnemies must be at least as long and aligned
        // by index. Enemies not yet given a distance slot are ignored. Every living enemy is added
        // first, then dropped in the same pass if it lies beyond range. An enemy at exactly the
        // range counts as in range.
        for (int i = 0; i < EnemyDistances.Count; i++)
        {
            //check if this guy is in range, if they aren't already
            if (allEnemies[i] != null && !checkInRangeEnemiesForCopy(allEnemies[i].gameObject) && !checkForEnemyDeath(allEnemies[i].gameObject))
            {
                //add il guyo to our list of in range guys
                inRangeEnemies.Add(allEnemies[i]);
            }

            //checkif they're out of range and how
            if (EnemyDistances[i] > range && allEnemies[i] != null && inRangeEnemies.Contains(allEnemies[i]))
            {
                //remove from our list if they are out of range
                inRangeEnemies.Remove(allEnemies[i]);
            }
        }
        
    }

    /// <summary>
    /// updates our list of enemy distances to each tower
    /// </summary>
    protected void UpdateEnemyDistancesInEnemyDistanceList()
    {
        //for each enemy on the field
        for (int i = 0; i < allEnemies.Count; i++)
        {
            //if there is no sizing match between the two lists, add another element to our list of distances
            if (EnemyDistances.Count != allEnemies.Count)
            {
                // The distance list grows by one placeholder per pass until it matches allEnemies.
                // Null entries keep their old or placeholder value.
                EnemyDistances.Add(100f);

            }

            //if there is an enemy at this index of our allEnemies list
            if (allEnemies[i] != null)
            {
                //calculate the distance between them and this tower, and update the correct element
                calcEnemyDistance(allEnemies[i].gameObject, EnemyDistances, i);
            }
        }
    }

    /// <summary>
    /// Updates the list of distances between this tower and all other towers
    /// </summary>
    protected void UpdateTowerDistancesInTowerDistanceList()
    {
        //for each tower on the field
        for (int i = 0; i < allTowers.Count; i++)
        {
            //if there is a tower at this index of our allTowers list
            if (allTowers[i] != null)
            {
                //calculate the distance between them and this tower, and update the correct element
                calcEnemyDistance(allTowers[i].gameObject, towerDistances, i);
            }
        }
    }
    /// <summary>
    /// checks if we've already added this enemy to the in-range tower list
    /// </summary>
    /// <param name="enemyToCheck"> enemy we're currently looking at </param>
    /// <returns></returns>
    protected bool checkInRangeEnemiesForCopy(GameObject enemyToCheck)
    {
        //for each enemy in our list of enemies in range
        for (int i = 0; i < inRangeEnemies.Count; i++)
        {
            // Destroyed enemies compare equal to null here and are skipped.
            if (inRangeEnemies[i] != null)
            {
                //they have an enemy script?
                if (inRangeEnemies[i].GetComponent<Enemy>() == null)
                {
                    return false;
                }

                //returns true if our creation times match - that means this is a unique entity
                if (inRangeEnemies[i].GetComponent<Enemy>().creationTime == enemyToCheck.GetComponent<Enemy>().creationTime)
                {
                    // Identity is by creationTime, so two enemies with the same creationTime count
                    // as one.
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// checks if we've already added this tower to a list
    /// </summary>
    /// <param name="towerToCheck">tower we're currently looking at</param>
    /// <returns></returns>
    protected bool checkInRangeTowersForCopy(GameObject towerToCheck)
    {
        //for each tower in our list of towers in range
        for (int i = 0; i < inRangeTowers.Count; i++)
        {
            //returns true if our creation times match - that means this is a unique entity
            if (inRangeTowers[i].creationTime.Equals(towerToCheck.GetComponent<CombatTower>().creationTime))
            {
                // Towers are matched by creationTime as well. The tower being checked must carry a
                // CombatTower component.
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// checks our list of towers and sees if any new towers were placed on the field
    /// </summary>
    protected void checkForNewTowers()
    {
        // Each new tower gets a placeholder distance alongside it so both lists keep the same
        // indices. Towers are never removed here.
        CombatTower[] newTowers;

        //instantiate a new array of towers on the map
        newTowers = FindObjectsOfType<CombatTower>();

        //compare it to our list, and see if we have newTowers
        for (int i = 0; i < newTowers.Length; i++)
        {
            //if we have a new tower
            if (!allTowers.Contains(newTowers[i]))
            {
                //throw it i our thingo
                towerDistances.Add(100f);

                //add it
                allTowers.Add(newTowers[i]);
            }

        }
    }

    /// <summary>
    /// Checks for newly spawned, or newly nulled elements in the enemy lists
    /// </summary>
    protected void checkForNewEnemies()
    {
        // Only allEnemies grows here. EnemyDistances catches up in
        // UpdateEnemyDistancesInEnemyDistanceList, which must run before UpdateInRangeEnemies
        // counts a new enemy.
        Enemy[] totalEnemies;

        //find all the enemies on the map
        totalEnemies = FindObjectsOfType<Enemy>();

        //compare it to our list, and see if we have new enemies
        for (int i = 0; i < totalEnemies.Length; i++)
        {
            //if we have a new enemy
            if (!allEnemies.Contains(totalEnemies[i]))
            {
                //add it into our allEnemies list
                allEnemies.Add(totalEnemies[i]);
            }
        }
    }

    /// <summary>
    /// check if there's any null positions in our list
    /// </summary>
    protected void checkForEmptyElementsInList()
    {
        //for each enemy in all enemies list
        for (int i = 0; i < allEnemies.Count; i++)
        {
            //if this is a null guy, remove it in accordance with the efficacy of the same list formula
            if (allEnemies[i] == null)
            {
                // Both lists lose the same index so they stay aligned. EnemyDistances must be at
                // least as long, or RemoveAt throws.
                allEnemies.RemoveAt(i);
                EnemyDistances.RemoveAt(i);
                i--;
            }
        }

        //for each enemy in our inrange list
        for (int i = 0; i < inRangeEnemies.Count; i++)
        {
            if (inRangeEnemies[i] == null)
            {
                // Only destroyed entries are removed; enemies flagged dead but not destroyed stay
                // in the list.
                inRangeEnemies.RemoveAt(i);
                i--;
            }
        }
    }
    
    /// <summary>
    /// used for checking if an enemy has died, in our in range lists
    /// </summary>
    /// <param name="enemyToCheck"></param>
    /// <returns></returns>
    protected bool checkForEnemyDeath(GameObject enemyToCheck)
    {
        //if they've died
        if (enemyToCheck.GetComponent<Enemy>().isDead)
        {
            // The object must carry an Enemy component, or this throws.
            return true;
        }
        return false;
    }
    #endregion
}
