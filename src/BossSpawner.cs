using UnityEngine;

/// <summary>
/// Boss spawner is a prefab that 
/// spawns enemies according to preset
/// numbers and rates.
/// </summary>
public class BossSpawner : MonoBehaviour
{

    //Number of enemies of each type that will be released.
    #region Enemy counts.
    public int numberOfTypeOneBosses;
    public int numberOfTypeTwoBosses;
    #endregion

    //Prefabs for instantiating enemies from.
    #region Enemy prefabs.
    public GameObject typeOneBossPrefab;
    public GameObject typeTwoBossPrefab;
    #endregion

    //Spawn rates for enemies.
    #region Spawn rates.
    public int typeOneBossSpawnRate;
    /// <summary>
    /// Rates are seconds. The gap must be strictly greater than the rate, so a rate of 0 spawns
    /// once per frame.
    /// </summary>
    public int typeTwoBossSpawnRate;
    /// <summary>
    /// Both timestamps start at 0. The first boss of each type appears on the first active frame on
    /// which Time.time exceeds its rate.
    /// </summary>
    private float lastTimeSpawnedTypeOneBoss;
    private float lastTimeSpawnedTypeTwoBoss;
    #endregion

    //Variables to store the stats that each enemy will get.
    #region Enemy stats.
    public int bossOneHealth;
    public float bossOneMoveSpeed;
    public float bossOneAttackPower;
    public string bossOnePathName;
    public int bossOneEnergyValue;

    public int bossTwoHealth;
    public float bossTwoMoveSpeed;
    public float bossTwoAttackPower;
    public string bossTwoPathName;
    public int bossTwoEnergyValue;
    #endregion

    /// <summary>
    /// Nothing in this class sets this to true; spawning waits until another script does.
    /// </summary>
    public bool timeToSpawnBoss;

    //Flag that controls the updating of the total
    //number of enemies on the GUI.
    private bool hasUpdatedEnemyCount;

    //The total amount of enemies that will be
    //spawned on a level.
    private int totalEnemies;

    //Tells the gui that the player has killed all enemies.
    public bool isBossDead;

    // Use this for initialization
    void Start()
    {
        // totalEnemies is taken here, before any counts are decremented, so the GUI receives the
        // full boss count.
        isBossDead = false;
        //Gets the sum of all enemy types to determine the total amount of enemies.
        totalEnemies = numberOfTypeOneBosses + numberOfTypeTwoBosses;
        timeToSpawnBoss = false;
        hasUpdatedEnemyCount = false;
    }

    // Update is called once per frame
    void Update()
    {
        //The boss spawner will not start spawning until a condition is met.
        if (timeToSpawnBoss)
        {
            //If the player has completed a wave, this will
            //update the amount of enemies that are left on the level.
            if (!hasUpdatedEnemyCount)
            {
                //Updates the GUI with the new number of enemies and resets
                //the number of enemies that have died.
                GUIScript.totalEnemiesOnThisLevel = totalEnemies;
                // This runs only once, because hasUpdatedEnemyCount is never cleared again.
                GUIScript.numberOfDeadEnemies = 0;
                hasUpdatedEnemyCount = true;
            }

            //If the correct amount of time has passed between the last and the current invocation of a type one
            //boss, deploy another one.
            if (Time.time - lastTimeSpawnedTypeOneBoss > typeOneBossSpawnRate)
            {
                //Deploy a type one enemy.
                DeployEnemy(1);
                //Store the time of the enemy spawn so that we may determine
                //how long we must wait to spawn our next enemy.
                lastTimeSpawnedTypeOneBoss = Time.time;
            }

             //If the correct amount of time has passed between the last and the current invocation of a type two
             //boss, deploy another one.
            if (Time.time - lastTimeSpawnedTypeTwoBoss > typeTwoBossSpawnRate)
            {
                //Deploy a type Two enemy.
                DeployEnemy(2);
                //Store the time of the enemy spawn so that we may determine
                //how long we must wait to spawn our next enemy.
                lastTimeSpawnedTypeTwoBoss = Time.time;
            }
        }

        //If there are no more enemies left to be spawned, and the spawner is empty of children
        //(enemies), then the bosses are dead, so tell the GUI.
        if ((numberOfTypeOneBosses + numberOfTypeTwoBosses == 0) && this.transform.childCount == 0)
        {
            // This check runs even before spawning starts. If both counts are zero in the
            // inspector and the spawner has no children, the bosses are reported dead at once.
            isBossDead = true;
            // This stays set and is reassigned every frame after the condition first holds.
            GUIScript.bossIsDead = true;
        }
    }


    /// <summary>
    /// Determines what type of enemy will be spawned.
    /// </summary>
    /// <param name="enemyTypeID">Type of enemy we will spawn.</param>
    private void DeployEnemy(int enemyTypeID)
    {
        // IDs other than 1 or 2 spawn nothing. Update still stamps the spawn time whether or not a
        // boss was created.
        switch (enemyTypeID)
        {
            //If we will be spawning a type 1 enemy, do the following:
            case 1:
                //If there are still type 1 enemies left to spawn, spawn another one and set
                //it's stats according to the stats specified in the inspector menu.
                if (numberOfTypeOneBosses > 0)
                {
                    //Instantiates a game object of type one enemy prefab.
                    GameObject typeOneBoss = Instantiate(typeOneBossPrefab, transform.position, Quaternion.identity);

                    //Make the type one enemy a child of the enemy spawner so that we may later check if the spawner
                    //has any enemy children left in it.
                    typeOneBoss.transform.parent = gameObject.transform;

                    //Set the stats of the newly spawned game object of type one.
                    SetDeployedEnemyStats(typeOneBoss, bossOneHealth, bossOneMoveSpeed, bossOneAttackPower, bossOnePathName, bossOneEnergyValue);

                    //Decrement the number of type one enemies remaining.
                    numberOfTypeOneBosses--;
                }
                
                break;

            //If we will be spawning a type 2 enemy, do the following:    
            case 2:
                //If there are still type 2 enemies left to spawn, spawn another one and set
                //it's stats according to the stats specified in the inspector menu.
                if (numberOfTypeTwoBosses > 0)
                {
                   
                    GameObject typeTwoBoss = Instantiate(typeTwoBossPrefab, transform.position, Quaternion.identity);

                    // Parenting is what lets the childCount test in Update see living bosses. A
                    // boss leaves that tally only when it stops being a child of this spawner.
                    typeTwoBoss.transform.parent = gameObject.transform;

                    //Set the stats of the newly spawned game object of type two.
                    SetDeployedEnemyStats(typeTwoBoss, bossTwoHealth, bossTwoMoveSpeed, bossTwoAttackPower, bossTwoPathName, bossTwoEnergyValue);
                    

                    //Decrement the number of type two enemies remaining.
                    numberOfTypeTwoBosses--;
                }

                break;
        }
    }


    /// <summary>
    /// Sets the stats of a deployed enemy
    /// to the stats specified in the inspector.
    /// </summary>
    /// <param name="enemy">Newly instantiated enemy game object.</param>
    /// <param name="tHealth">Health of spawned enemy.</param>
    /// <param name="tMoveSpeed">Movement speed of spawned enemy.</param>
    /// <param name="tAttackPwr">Attack power of spawned enemy.</param>
    /// <param name="tPathName">Name of path for spawned enemy to travel on.</param>
    /// <param name="energyValue">Energy value given to player if enemy is killed.</param>
    private void SetDeployedEnemyStats(GameObject enemy, int tHealth, float tMoveSpeed, float tAttackPwr, string tPathName, int energyValue)
    {
        //Get reference to enemy script to set enemy variables.
        Enemy enemyComponent = enemy.GetComponent<Enemy>();

        enemyComponent.health = tHealth;
        enemyComponent.moveSpeed = tMoveSpeed;
        // maxSpeed keeps the base speed and slowSpeed is half of it; a base speed of 4 gives a
        // slowSpeed of 2.
        enemyComponent.maxSpeed = tMoveSpeed;
        enemyComponent.slowSpeed = tMoveSpeed / 2.0f;
        enemyComponent.attackPower = tAttackPwr;
        enemyComponent.enemyPath = iTweenPath.GetPath(tPathName);
        enemyComponent.goingSlow = false;
        // The boss's energy value is handed to the Enemy as its per-shot point value.
        enemyComponent.pointValuePerShot = energyValue;
    }
}
