/*
 * Spawns a level's enemies in five types, each with its own remaining count, prefab, spawn
 * interval and stat set, and reports when the wave is over. Nothing spawns until startGame sets
 * playerIsReady. After that, Update polls each type's timer every frame and calls DeployEnemy,
 * which instantiates the prefab as a child of this object and passes it to SetDeployedEnemyStats
 * to configure its Enemy component. Because spawned enemies are children, childCount counts live
 * enemies, so once every count is zero and no children remain, Update flags the wave done and
 * triggers a BossSpawner if there is one.
 */
using UnityEngine;

public class EnemySpawnManager : MonoBehaviour
{
    public int numberOfTypeOneEnemies;
    public int numberOfTypeTwoEnemies;
    public int numberOfTypeThreeEnemies;
    public int numberOfTypeFourEnemies;
    public int numberOfTypeFiveEnemies;
    public int totalNumberOfEnemies;
    public GameObject typeOneEnemyPrefab;
	public GameObject typeTwoEnemyPrefab;
	public GameObject typeThreeEnemyPrefab;
	public GameObject typeFourEnemyPrefab;
	public GameObject typeFiveEnemyPrefab;
	/// <summary>
	/// Seconds that must pass between two spawn attempts of the same type, compared against
	/// Time.time in Update.
	/// </summary>
	public int typeOneSpawnRate;
	public int typeTwoSpawnRate;
	public int typeThreeSpawnRate;
	public int typefourSpawnRate;
	public int typefiveSpawnRate;
	
	float lastTimeSpawnedTypeOne;
	float lastTimeSpawnedTypeTwo;
	float lastTimeSpawnedTypeThree;
	float lastTimeSpawnedTypeFour;
	float lastTimeSpawnedTypeFive;
    public int enemyOneHealth;
    public float enemyOneMoveSpeed;
    public float enemyOneAttackPower;
    public string enemyOnePathName;
    public int enemyOneEnergyValue;
    public int enemyTwoHealth;
    public float enemyTwoMoveSpeed;
    public float enemyTwoAttackPower;
    public string enemyTwoPathName;
    public int enemyTwoEnergyValue;
    public int enemyThreeHealth;
    public float enemyThreeMoveSpeed;
    public float enemyThreeAttackPower;
    public string enemyThreePathName;
    public int enemyThreeEnergyValue;
    public int enemyFourHealth;
    public float enemyFourMoveSpeed;
    public float enemyFourAttackPower;
    public string enemyFourPathName;
    public int enemyFourEnergyValue;
    public int enemyFiveHealth;
    public float enemyFiveMoveSpeed;
    public float enemyFiveAttackPower;
    public string enemyFivePathName;
    public int enemyFiveEnergyValue;
	bool playerIsReady;
	/// <summary>
	/// Time of the most recent actual spawn of any type, set in SetDeployedEnemyStats; together
	/// with spawnDelay it spaces out spawns across all types.
	/// </summary>
	private float lastSpawn;
    public float spawnDelay;
    public bool hasBossOnThisLevel;
    public bool haveAllEnemiesBeenSpawned;
    private BossSpawner myBossSpawner;
    public bool bossIsDead;
    public StartComponents startComponents;

	void Awake()
	{
        startComponents = FindObjectOfType<StartComponents>();  
        haveAllEnemiesBeenSpawned = false;
        // Starts true so that a level without a boss needs nothing more; Update sets it false only
        // when it finds a BossSpawner.
        bossIsDead = true;
        lastSpawn = 0;
		lastTimeSpawnedTypeOne = 0;
		lastTimeSpawnedTypeTwo = 0;
		lastTimeSpawnedTypeThree = 0;
		lastTimeSpawnedTypeFour = 0;
	}
	void Update ()
	{
		if(playerIsReady)
			{
			// Both the per-type timer and the shared delay must have elapsed. With
			// typeOneSpawnRate 3 and spawnDelay 1, a type one spawn at 10s allows the next one
			// just after 13s, as long as no other type spawned in the last second. Each spawn sets
			// lastSpawn to the current time, so with a spawnDelay of zero or more at most one type
			// spawns per frame.
			if(Time.time - lastTimeSpawnedTypeOne > typeOneSpawnRate && Time.time - lastSpawn > spawnDelay)
			{
				DeployEnemy(1);
				// The type's timer restarts even when DeployEnemy spawned nothing because that
				// type's count was already zero.
				lastTimeSpawnedTypeOne = Time.time;
			}
			if(Time.time - lastTimeSpawnedTypeTwo > typeTwoSpawnRate && Time.time - lastSpawn > spawnDelay)
			{
				DeployEnemy(2);
				lastTimeSpawnedTypeTwo = Time.time;
			}
			if(Time.time - lastTimeSpawnedTypeThree > typeThreeSpawnRate && Time.time - lastSpawn > spawnDelay)
			{
				DeployEnemy(3);	
				lastTimeSpawnedTypeThree = Time.time;
			}
			if(Time.time - lastTimeSpawnedTypeFour > typefourSpawnRate && Time.time - lastSpawn > spawnDelay)
			{
				DeployEnemy(4);				
				lastTimeSpawnedTypeFour = Time.time;
			}
			if(Time.time - lastTimeSpawnedTypeFive > typefiveSpawnRate && Time.time - lastSpawn > spawnDelay)
			{
				DeployEnemy(5);
				lastTimeSpawnedTypeFive = Time.time;
			}
		}

        // The wave counts as finished only when nothing is left to spawn and every spawned child
        // has been destroyed; this check runs every frame, whether or not the player is ready.
        if ((numberOfTypeOneEnemies + numberOfTypeTwoEnemies + numberOfTypeThreeEnemies + numberOfTypeFourEnemies + numberOfTypeFiveEnemies == 0) & (this.gameObject.transform.childCount == 0))
        {
            //if all the enemies are dead
            if (FindObjectOfType<BossSpawner>() != null)
            {
                //if there's a boss. tell it to spawn and also tell spawnManager that we haven't killed the boss yet
                myBossSpawner = FindObjectOfType<BossSpawner>();
                bossIsDead = false;
                // Tells the boss spawner to act; this branch repeats every frame while the
                // condition above holds.
                myBossSpawner.timeToSpawnBoss = true;
            }
            else
            {
                //else just set the boss to be dead already, we don't need to wait for it!
                bossIsDead = true;
            }

            // GUIScript reads this flag together with childCount and bossIsDead to decide that the
            // level is won.
            haveAllEnemiesBeenSpawned = true;
        }
	}
	//deploys enemies
	void DeployEnemy(int enemyTypeID)
	{
		// IDs outside one to five match no case and do nothing.
		switch(enemyTypeID)
		{
			case 1:
				if(numberOfTypeOneEnemies > 0){
				var unit = Instantiate(typeOneEnemyPrefab, transform.position, Quaternion.identity);
                // Parenting the enemy under this object is what lets childCount track the enemies
                // still alive.
                unit.transform.parent = this.gameObject.transform;
                SetDeployedEnemyStats(unit, enemyOneHealth, enemyOneMoveSpeed, enemyOneAttackPower, enemyOnePathName, enemyOneEnergyValue);
                numberOfTypeOneEnemies--;
            }
				break;
			case 2:
				if(numberOfTypeTwoEnemies > 0){
				var unit2  = Instantiate (typeTwoEnemyPrefab, transform.position, Quaternion.identity);
				unit2.transform.parent = this.gameObject.transform;
                SetDeployedEnemyStats(unit2, enemyTwoHealth, enemyTwoMoveSpeed, enemyTwoAttackPower, enemyTwoPathName, enemyTwoEnergyValue);
                numberOfTypeTwoEnemies--;
            }
				break;
			case 3:
				if(numberOfTypeThreeEnemies > 0){
				var unit3  = Instantiate (typeThreeEnemyPrefab, transform.position, Quaternion.identity);
				unit3.transform.parent = this.gameObject.transform;
                SetDeployedEnemyStats(unit3, enemyThreeHealth, enemyThreeMoveSpeed, enemyThreeAttackPower, enemyThreePathName, enemyThreeEnergyValue);
                numberOfTypeThreeEnemies--;
            }
				break;
			case 4:
				if(numberOfTypeFourEnemies > 0){
				var unit4 =Instantiate (typeFourEnemyPrefab, transform.position, Quaternion.identity);
				unit4.transform.parent = this.gameObject.transform;
                SetDeployedEnemyStats(unit4, enemyFourHealth, enemyFourMoveSpeed, enemyFourAttackPower, enemyFourPathName, enemyFourEnergyValue);
                numberOfTypeFourEnemies--;
            }
				break;
            case 5:
                if (numberOfTypeFiveEnemies > 0){
                    var unit5 = Instantiate(typeFiveEnemyPrefab, transform.position, Quaternion.identity);
                    unit5.transform.parent = this.gameObject.transform;
                    SetDeployedEnemyStats(unit5, enemyFiveHealth, enemyFiveMoveSpeed, enemyFiveAttackPower, enemyFivePathName, enemyFiveEnergyValue);
                    numberOfTypeFiveEnemies--;
                }
                break;
		}
	}
	
	/// <summary>
	/// Copies one type's stats onto the new enemy's Enemy component and records the spawn time; the
	/// prefab must carry an Enemy component.
	/// </summary>
	void SetDeployedEnemyStats(GameObject enemy, int tHealth, float tMoveSpeed, float tAttackPwr, string tPathName, int energyValue)
	{
		Enemy enemyScript = enemy.GetComponent<Enemy>();
		enemyScript.health = tHealth;
		enemyScript.moveSpeed = tMoveSpeed;
		enemyScript.maxSpeed = tMoveSpeed;
		// The slowed speed is half the base speed, so a move speed of 4 gives 2.
		enemyScript.slowSpeed = (tMoveSpeed / 2);
		enemyScript.attackPower = tAttackPwr;
		// The path is looked up by name through iTweenPath, so the name has to match a path in the
		// scene.
		enemyScript.enemyPath = iTweenPath.GetPath(tPathName);
		enemyScript.goingSlow = false;
		enemyScript.pointValuePerShot = energyValue;
        lastSpawn = Time.time;
	}

    public void startGame()
    {
        // Called by GUIScript once the first tower is placed; it hides the start UI and lets
        // Update begin spawning.
        startComponents.gameObject.SetActive(false);
        playerIsReady = true;
    }
}
