/*
 * Gathers every CombatTower and Enemy present when the scene starts into two public lists; this
 * class never refreshes them, so objects spawned or destroyed later are not reflected.
 */
using System.Collections.Generic;
using UnityEngine;

public class TowerManager : MonoBehaviour
{
    public List<Tower> allTowers;
    public List<Enemy> allEnemies;
    public GameObject teslaTower;

    private void Start()
    {
        //Find all the enemies and towers at the start
        CombatTower[] towerArray = FindObjectsOfType<CombatTower>();
        Enemy[] enemyArray = FindObjectsOfType<Enemy>();
        // Add throws if either list is null, so both must already exist when Start runs.
        for (int i = 0; i < towerArray.Length; i++)
        {
            allTowers.Add(towerArray[i]);
        }
        for (int i = 0; i < enemyArray.Length; i++)
        {
            allEnemies.Add(enemyArray[i]);
        }
    }
    private void Update()
    {
    }
}
