using UnityEngine;
using UnityEngine.UI;
public class TutorialRunner : MonoBehaviour
{
    //this is a script for running the tesla tower tutorial. It keeps track of which step you are on
    //and shows you specific things during that step. It relies on the buttons, arrows and images you put in.
    public GameObject myButton;
    public GameObject startGameButton;
    /// <summary>
    /// Static, so the step survives scene reloads and is shared by every runner.
    /// </summary>
    public static int tutorialStep = 0;//the current tutorial step
    public float buttonDelay = .5f;
    public float lastTimeContinue;
    public Text buttonText;
    bool hasPlacedOnGrass;
    public Button[] allButtons;
    public Button BuildButton;
    public Scrollbar verticalScroll;
    public GameObject myStartMenu;
    private GUIScript myGUI;
    public GameObject[] myTutorial;
    public GameObject[] arrows;
    public Button[] targets;
    EnemySpawnManager myEnemyManager;
    public GameObject canvas;

    // Use this for initialization
    void Start()
    {
        hasPlacedOnGrass = false;
        // All build buttons stay locked until step 13 unlocks them.
        foreach (Button thisButton in allButtons)//start the game with all of the buttons not interactable
        {
            thisButton.interactable = false;
        }
        myGUI = FindObjectOfType<GUIScript>();
        BuildButton.interactable = false;
        // Without a spawn manager, step 13 will fail when it tries to start the game.
        if (FindObjectOfType<EnemySpawnManager>() != null)
        {
            myEnemyManager = FindObjectOfType<EnemySpawnManager>();
            // The spawner is disabled so no waves arrive during the tutorial; step 13 turns it
            // back on.
            myEnemyManager.gameObject.SetActive(false);//don't have enemies come in the tutorial
        }
        myStartMenu.SetActive(false);//don't have this menu
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so each case reapplies its UI state each frame and checks for the
        // condition that moves it on.
        switch (tutorialStep)//this is where we run specific steps of the tutorial
        {
            case 0://the inital step of the tutorial
                myButton.SetActive(true);
                buttonText.text = "Welcome To Tesla Tower Defense!";
                break;
            case 1://a second inital step
                myButton.SetActive(true);
                BuildButton.interactable = false;
                deselectAllArrows();
                buttonText.text = "The Tower on the left is your Tesla Tower. You must defend it from waves of enemies!";

                break;
            // The player can only advance by opening the menu; the continue button is hidden here.
            case 2://have the menu come out and show the build button

                selectSpecificArrow(0);
                buttonText.text = "To do so, you will build your own Towers. To continue press the build button!";
                BuildButton.interactable = true;
                if(myGUI.menuOut == true)
                {
                    nextStep();
                    deselectAllArrows();
                }
                myButton.SetActive(false);
                break;
            case 3://have the player look at the build menu
                buttonText.text = "Good! This Menu is filled with  your avalible defense towers. These are used to attack enemies.";
                myButton.SetActive(true);
                BuildButton.interactable = false;
                break;
            case 4://talk about tower prices
                myButton.SetActive(true);
                buttonText.text = "Each tower has a different function and price. When a tower is purchased energy is drained.";
                break;
            case 5://show the player how to buy a tower
                // GUIScript.state 0 means no tower is being bought; 2 means placement is under
                // way, per this step's checks.
                if(GUIScript.state == 0)//if you havent bought the tower
                {
                    selectSpecificArrow(1);
                }
                myButton.SetActive(false);
                selectSpecificButton(0);
                buttonText.text = "Let's try buying a Tower! Click the first tower and then click again on the grass to place it.";
                // Advances only when the first tower is the one selected, so other choices keep
                // the player here.
                if(GUIScript.state ==2 && GUIScript.selectedTower==0)//if you placed the tower go to next step
                {
                    arrows[1].SetActive(false);//remove the arrow
                    nextStep();
                }
                break;
            case 6://switch to another mode which shows the grass and lets the player place it
                // The arrow points to the grass until a tower is bought, then to the confirm
                // button.
                if(GUIScript.towerBought == null)
                {
                    selectSpecificArrow(2);
                }
                else
                {
                    selectSpecificArrow(3);
                }

                myButton.SetActive(false);
                myTutorial[1].SetActive(true);//show the grass
                // Cleared every frame so step 7 starts without a placed tower.
                hasPlacedOnGrass = false;
                if(GUIScript.state == 0)//if you confrimed the build, go to the next step
                {
                    nextStep();
                    deselectAllArrows();
                }
                buttonText.text = "Tower positions can be changed by clicking the grass. Towers can be moved until the confirm build button is pressed. Confirm your tower placement now!";
                break;
            case 7://now show the player more tower types and the concept of range and distance
                myButton.SetActive(false);
                selectSpecificButton(1);
                // Two stages: first the tower must be picked, which sets the flag, then a return
                // to state 0 confirms the build.
                if(hasPlacedOnGrass==true)
                {
                    if (GUIScript.state == 0)
                    {
                        nextStep();
                    }
                }
                else
                {
                    if (GUIScript.state == 0)
                    {
                        selectSpecificArrow(4);
                    }
                }
                if (GUIScript.state == 1 && GUIScript.selectedTower == 1)
                {
                    deselectAllArrows();
                    hasPlacedOnGrass = true;
                }
                buttonText.text = "Good! The closer towers are to the tesla tower, the more powerful they are! Try placing the second tower.";
                break;
            case 8:
                deselectAllArrows();
                //tell the player something about this kind of tower
                buttonText.text = "Nice! Those towers look very different. The first tower fires straight ahead!";
                // Reset so step 9 waits for its own placement.
                hasPlacedOnGrass = false;
                myButton.SetActive(true);
                break;
            case 9://show them how to place th ethird kind of tower
                buttonText.text = "The second tower attacks diagonally in four directions. Try placing the third tower now!";
                selectSpecificButton(2);
                if (hasPlacedOnGrass == true)
                {
                    if (GUIScript.state == 0)
                    {
                        nextStep();
                        deselectAllArrows();
                    }
                }
                else
                {
                    if (GUIScript.state == 0)
                    {
                        selectSpecificArrow(5);
                    }
                }
                if (GUIScript.state == 1 && GUIScript.selectedTower == 2)
                {
                    deselectAllArrows();
                    hasPlacedOnGrass = true;
                }
                myButton.SetActive(false);
                break;
            case 10:
                buttonText.text = "This tower targets the weakest enemy in its range! Also, this tower can attack flying enemies!";
                hasPlacedOnGrass = false;
                myButton.SetActive(true);
                break;
            case 11:
                myButton.SetActive(true);
                buttonText.text = " You will discover schematics for other types of towers on your journey.";
                break;
            case 12:
                myButton.SetActive(true);
                buttonText.text = " Use them in combination to drive back the horde and save your tesla tower!";
                break;
            // This runs every frame while the step is 13, so it needs the enemy manager found in
            // Start.
            case 13://stop the tutorial and start the game
                myButton.SetActive(false);
                foreach (Button thisButton in allButtons)//make all of the buttons interactable again
                {
                    thisButton.interactable = true;
                }
                myEnemyManager.gameObject.SetActive(true);
                myEnemyManager.startGame();
                // Destroying the canvas removes the tutorial UI that this step would otherwise
                // keep updating.
                Destroy(canvas);
                break;
            // Step 14 does nothing, so the tutorial sits idle once it gets there.
            case 14:

                break;



        }
    }
    public void nextStep()
    {
        // Setting the scroll to 1 puts every step back at the top of the menu list.
        verticalScroll.value = 1;//make sure each step the vertical scroll is reset
        tutorialStep++;//go to the next step
    }

    void selectSpecificButton(int selectButton)
    {
        //look at all buttons in this list
        for (int i = 0; i < allButtons.Length; i++)
        {
            if (i != selectButton)
            {
                allButtons[i].interactable = false;//make most uninteractable
            }
            else
            {
                allButtons[i].interactable = true;//turn on the button we want
            }
        }
    }
    void selectSpecificArrow(int index)
    {
        //look at all possible arrows
        for (int i = 0; i < arrows.Length; i++)
        {
            if (i != index)
            {
                arrows[i].SetActive(false);//not it
            }
            else
            {
                arrows[i].SetActive(true);//turn it on
                //set and modify its position to our buttons
                RectTransform arrowRect = arrows[i].GetComponent<RectTransform>();
                // targets is indexed together with arrows and must be at least as long.
                RectTransform targetRect = targets[i].GetComponent<RectTransform>();
                arrowRect.transform.position = targets[i].transform.position;
                // The arrow is sized to twice the target button, so a 100 by 40 button gives a 200
                // by 80 arrow.
                arrowRect.sizeDelta = new Vector2(2 * targetRect.rect.size.x, 2 * targetRect.rect.size.y);


            }
        }
    }
    void deselectAllArrows()
    {
        //go thru and turn all the arrows off
        foreach (GameObject thisArrow in arrows)
        {
            thisArrow.SetActive(false);
        }
    }
    public void GoBack()
    {
        // The step never goes below 0.
        if (tutorialStep > 0)//go back a step and set the vertial scroll to the bottom for safety reasons
        {
            tutorialStep--;
            verticalScroll.value = 1;
        }
    }
}
