using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game UI: buying and placing towers, health, energy, enemy count, starting the game and
/// showing win or loss.
/// </summary>
public class GUIScript:MonoBehaviour {

    // these arrays will help us keep track of our currently selected towers
    public GameObject[] availableTowers;
    private GameObject myTower;
    // this is an array of all the ACTUAL towers in the world
    // will help us keep track of how much damage each tower has done, how many enemies each tower has killed, etc
    public List<CombatTower> allTowers;

    // mouse ray shooting out from our screen into world space
    private Ray rayThroughMouse;
    // the floor plane will tell us where our ray hits the ground, allowing us to place our towers easily
    public Plane floor;
    // how far away the ray hit our floor plane
    private float distanceToFloor;
    // where our tower will spawn
    public Transform spawnLocation;
    // our raycast works by hitting a collider in our world of certain types of physical objects
    // this info packet contains data on where the collider was, what it was attached to, what its tag was, etc
    private RaycastHit castInfo;
    // text element that displays our energy count
    public Text energyCount;
    // text element that displays how many enemies are in the world currently
    public Text enemyCount;
    // to keep track of our state at certain points in the game - can only place a tower when we've selected one,
    // and when GUI state is 1
    public static int state;
    // represents how much health we have, which impacts how many enemies we can let through
    public float health;
    // public statics for each variable which other scripts need to reference
    public static int energy;
    /// <summary>
    /// Minus one means no tower is selected; placement checks it is zero or more and less than
    /// availableTowers.Length.
    /// </summary>
    public static int selectedTower;
    public static bool bossIsDead;
    public static bool hasPurchasedTower;
    /// <summary>
    /// Enemy text shows total minus dead, for example 20 total and 5 dead shows 15.
    /// </summary>
    public static int numberOfDeadEnemies, totalEnemiesOnThisLevel;
    public Texture2D barTexture;
    // the color to represent the tower when it is selected - the color of the tower lights
    private Color32 selectColor = new Color32(233, 255, 0, 255);
    // color to represent the line renderer - how much range this tower has
    private Color32 lineSelectColor = new Color32(233, 255, 0, 255);
    // if we are placing a tower (we got down and choose a valid place for it)
    public static bool isPlacingTower;
    // our menu which appears when we win or lose
    public GameObject endgame;
    public GameObject winGame;
    public bool isGameOver;
    // a global gameobject to keep track of the gameobject we currently built - static so that our
    // tower interface manager script can easily reference it
    public static GameObject towerBought;
    public bool menuOut;
    // keeps track of whether our game has started or not - once the first tower has been built, everything needs to start happening
    public bool gameStarted;
    // reference to the enemy spawn manager - spawns the enemies into the level from the right prefabs
    public EnemySpawnManager myManager;
    public BossSpawner bossSpawner;
    public static bool hasPlacedATower;
    // track number of towers to make buttons
    private int numberOfTowers;
    public List<GameObject> dropMesh;
    public List<GameObject> buttons;
    public Image healthbar;
    // keep track of all our health values to make maths easier
    private float originalHealth;
    private float maxHealth;
    // which towers we have unlocked, easy way to keep track 
    public List<bool> UnlockedTowers;
    // sound stuff (audio sources)
    public AudioSource refillHealth;
    public AudioSource cannotBuy;
    public AudioSource canBuy;
    public AudioSource siren;
    public bool isTutorial;

    void Awake() {

        // Set before anything else so no tower can be placed by mistake at startup.
        selectedTower = -1;


        // Buttons start hidden; HandleMenuState later shows the unlocked ones.
        foreach (GameObject go in buttons)
        {
            go.SetActive(false);
        }
        foreach (GameObject go in dropMesh)
        {
            // menuOut is still the inspector value here; it is set to false below.
            if (menuOut)
            {
                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
        }
        // Without a LevelInfo, maxHealth stays zero and the health bar fill divides by zero.
        if (FindObjectOfType<LevelInfo>() != null)
        {
            LevelInfo myLevel = FindObjectOfType<LevelInfo>();
            numberOfTowers = 6;
            this.health = myLevel.health;
            maxHealth = this.health;
            originalHealth = health;
        }
        menuOut = false;
        state = 0;
        hasPurchasedTower = false;
        hasPlacedATower = false;
        // Every level starts with 300 energy, enough to buy towers 0 to 4 at 50, 100, 150, 200 and
        // 250.
        energy = 300;
        isPlacingTower = false;
        myManager = FindObjectOfType<EnemySpawnManager>();
        // Shared boss flag: true when the level has no boss, so a win does not wait for one.
        if (FindObjectOfType<BossSpawner>() != null)
        {
            bossIsDead = false;
        }
        else
        {
            bossIsDead = true;
        }
        // Needs the spawn manager counts before it spawns anything, which is why this runs in
        // Awake.
        totalEnemiesOnThisLevel = myManager.numberOfTypeOneEnemies + myManager.numberOfTypeTwoEnemies + myManager.numberOfTypeThreeEnemies + myManager.numberOfTypeFourEnemies + myManager.numberOfTypeFiveEnemies;
        numberOfDeadEnemies = 0;
    }
    /// <summary>
    /// Runs each frame; at zero health it clamps and shows the end menu.
    /// </summary>
    public void healthBarRun()
    {
        if (this.health <= 0)
        {
            this.health = 0;
            this.endgame.SetActive(true);
            PauseScript.isGameOver = true;
        }
        // For example 30 health of 60 max fills half the bar.
        healthbar.fillAmount = this.health / maxHealth;
    }
    public void GetReadyToSpawnTowerOfType(int towerID)
    {
        // A new tower can only be bought when no placement is under way.
        if (GUIScript.state == 0)
        {
            getTower(towerID);
        }
    } 
    // halves the original health and sets the current health to it
    public void RestoreHalfHealth()
    {
        // Halves the stored original health each call, so repeated calls give less: 100, then 50,
        // then 25.
        float tempHealth = originalHealth / 2;
        originalHealth = tempHealth;
        health = tempHealth;
        refillHealth.PlayOneShot(refillHealth.clip);
    }
    // checks for new towers in the world and adds to our list, so we can keep track of towers we just built
    void checkForNewTowers()
    {
        // Searches the whole scene each frame; Contains stops a tower from being added twice.
        var ourTowers = FindObjectsOfType<CombatTower>();
        for (int i = 0; i < ourTowers.Length; i++)
        {
            if (!allTowers.Contains(ourTowers[i]))
            {
                allTowers.Add(ourTowers[i]);
            }
        }
    }
    // menu
    public void dropBuild()
    {
        menuOut = !menuOut;
        HandleMenuState();
    }
    // actually spawns the tower into the world
    public void AttemptToSpawnTower(ref int towerID)
    {
        // ray through the mouse saying where we clicked on the screen
        rayThroughMouse = Camera.main.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(rayThroughMouse.origin, rayThroughMouse.direction * 100, Color.cyan, 10);
        // see if our ray collided with something
        if (Physics.Raycast(rayThroughMouse.origin, rayThroughMouse.direction, out castInfo))
        {
            if (castInfo.collider != null)
            {
                // see if we hit the floor AND we have a tower selected - we can only build on the floor
                if (((castInfo.collider.tag == "Floor") && (selectedTower >= 0)) && (selectedTower < availableTowers.Length))
                {
                    // grab our distance to the floor - our ray-hit point in the floor got stored into castInfo
                    distanceToFloor = castInfo.distance;
                    // spawn location tells us where we should build our tower
                    spawnLocation.position = rayThroughMouse.GetPoint(distanceToFloor);
                    // builds the tower and starts pointing to it
                    towerBought = Instantiate(availableTowers[selectedTower], spawnLocation.position, availableTowers[selectedTower].gameObject.transform.rotation);
                    // selects the tower by changing colors - highlighted
                    if (towerBought.gameObject.GetComponentInChildren<Light>() != null)
                    {
                        // changes the color of the tower lights
                        towerBought.gameObject.GetComponentInChildren<Light>().intensity = 7;
                        towerBought.gameObject.GetComponentInChildren<Light>().color = selectColor;
                    }
                    // changes the color of the range on the tower
                    towerBought.gameObject.GetComponentInChildren<LineRenderer>().SetColors(lineSelectColor, lineSelectColor);
                    // this transform becomes the selected tower - ON TOP of the other selected towers - nice and easy to keep track of
                    towerInterfaceManager.selectedTowerTransform = towerBought.transform;
                    // we've now placed a tower so this is 2
                    // this allows us to select this tower, which allows us to get its info, upgrade it, sell it, etc
                    GUIScript.state = 2;
                }
            }
        }
    }
    void Update() {
        checkForNewTowers();
        // don't forget to actually run the health bar
        healthBarRun();
        // if we have no towers, and we try to build one - start the game
        if (!gameStarted && allTowers.Count > 0 && hasPlacedATower)
        {
            // startGame is called only if the manager is active.
            if (myManager.isActiveAndEnabled)
            {
                myManager.startGame();
            }
            siren.Play();
            gameStarted = true;
        }
        // fill in our GUI
        UpdateEnemyText();
        UpdateEnergyText();
        // if we hit the 'build' button while we are ready to build, get ready (ready to build = state 1, given by someone hitting the build button). Don't call this
        // if our dropdown menu is hidden (which is what the menuOut checks for)
		if((GUIScript.state == 1) && Input.GetKeyDown(KeyCode.Mouse0) && menuOut)
		{
            // can we spit a tower out?
			AttemptToSpawnTower(ref selectedTower);
		}
        // if we have more than 0 health AND we have spawned ALL our enemies AND all the enemies are dead AND our boss is dead, we won
        if ((health > 0) && myManager.haveAllEnemiesBeenSpawned && myManager.transform.childCount == 0 && bossIsDead)
        {
            winGame.SetActive(true);
        }
    } 
    // updates our enemy count text
    void UpdateEnemyText()
    {
        this.enemyCount.text = "" + (totalEnemiesOnThisLevel - numberOfDeadEnemies);
    }
    // updates our energy count text - pretty string maths
    void UpdateEnergyText()
    {
        // Both branches add the same character, so the text is simply the energy number.
        char[] cArray = energy.ToString().ToCharArray();
        this.energyCount.text = "";
        for (int i = 0; i < cArray.Length; i++)
        {
            if (i != 2)
            {
                this.energyCount.text += cArray[i] + "";
            }
            else
            {
                this.energyCount.text += cArray[i] + "";
            }
        }
    }
    // ok super long menu, this of it like a pull out menu where it either shows the menu or doesn't, driven by menuOut bool
    void HandleMenuState()
    {
        foreach (GameObject go in dropMesh)
        {
            if (!menuOut)
            {
                go.SetActive(false);
            }
            else
            {
                go.SetActive(true);
            }
        }
        // Assumes at least six entries in both UnlockedTowers and buttons.
        for (int i = 0; i < 6; i++)
        {
            if (menuOut && UnlockedTowers[i] && !isTutorial)
            {
                buttons[i].SetActive(true);
            }
            else if (!menuOut && UnlockedTowers[i] && !isTutorial)
            {
                buttons[i].SetActive(false);
            }
            else if(isTutorial){
                if (i == 0 || i == 1 || i == 2){
                    buttons[i].SetActive(menuOut);
                }
            }
            
        }
    }
    // this function checks how many towers we have, and gets the current tower based on which one we selected
    // to build. Says "well we have 0 towers so far, and we only have like 10 bucks. We would need 50 bucks for this next tower - no!"
    void getTower(int ID)
    {
        // Price grows by 50 per tower: ID 0 costs 50, ID 2 costs 150.
        int exchangeRate = (ID + 1) * 50;
        if (GUIScript.energy >= exchangeRate)
        {
            GUIScript.state = 1;
            selectedTower = ID;
            GUIScript.hasPurchasedTower = true;
            // Energy is spent when the tower is selected, before it is placed.
            GUIScript.energy = GUIScript.energy - exchangeRate;
            // this is how we played the sound, we need to know when we CAN buy
            canBuy.Play();
        }
        else
        {
            // and this is when we CANNOT
            cannotBuy.Play();
        }
    }
}
