/*
 * Shows the unlock button for one tower. On start it marks the button unlocked if that tower's
 * video flag is already set, or if the average of the tower's two scores is above 75. Otherwise a
 * press records the requested tower and plays a rewarded ad. Only a Finished result sets that
 * tower's flag on GameController.control, saves, and disables the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UnlockTower : MonoBehaviour
{
    /// <summary>
    /// Chooses which unlock check Start runs; only values 2 to 6 are checked, and any other value
    /// leaves the button unchanged.
    /// </summary>
    public int towerNumber;
    /// <summary>
    /// Set in UseButton and read later in HandleShowResult, because the ad callback receives only
    /// the result.
    /// </summary>
    int TowerToUnlock;
    Button myButton;
    Text buttonText;
    GameController con;
    public GameObject check;

    // Use this for initialization
    void Start()
    {
        con = FindObjectOfType<GameController>();
        myButton = GetComponent<Button>();
        buttonText = GetComponentInChildren<Text>();
        check.SetActive(false);


        if (towerNumber == 2)
        {
            // Tower n reads scores[2n-4] and scores[2n-3]. For example, tower 3 with scores 70 and
            // 82 averages 76 and unlocks, while 75 and 75 averages exactly 75 and stays locked.
            if (con.vidTwoWatched == true || ((0.5f) * (con.scores[0] + con.scores[1])) > 75f)
            {
                myButton.interactable = false;
                buttonText.text = "Unlocked";
                check.SetActive(true);
            }
        }

        if (towerNumber == 3)
        {
            if (con.vidThreeWatched == true || ((0.5f) * (con.scores[2] + con.scores[3])) > 75f)
            {
                myButton.interactable = false;
                buttonText.text = "Unlocked";
                check.SetActive(true);
            }
        }
        if (towerNumber == 4)
        {
            if (con.vidFourWatched == true || ((0.5f) * (con.scores[4] + con.scores[5])) > 75f)
            {
                myButton.interactable = false;
                buttonText.text = "Unlocked";
                check.SetActive(true);
            }
        }
        if (towerNumber == 5)
        {
            if (con.vidFiveWatched == true || ((0.5f) * (con.scores[6] + con.scores[7])) > 75f)
            {
                myButton.interactable = false;
                buttonText.text = "Unlocked";
                check.SetActive(true);
            }
        }
        if (towerNumber == 6)
        {
            if (con.vidSixWatched == true || ((0.5f) * (con.scores[8] + con.scores[9])) > 75f)
            {
                myButton.interactable = false;
                buttonText.text = "Unlocked";
                check.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The flag set after a finished ad comes from this argument, not from towerNumber.
    /// </summary>
    public void UseButton(int tower)
    {
        TowerToUnlock = tower;

        print("useAd");
        ShowRewardAd();
        Debug.Log("Iphone");
        print("3");
    }

    public void ShowRewardAd()
    {
        // If the placement is not ready, nothing is shown and no callback runs, so the button
        // stays as it was.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was shown");

                if (TowerToUnlock == 2)
                {
                    GameController.control.vidTwoWatched = true;
                }
                else if (TowerToUnlock == 3)
                {

                    GameController.control.vidThreeWatched = true;
                }
                else if (TowerToUnlock == 4)
                {

                    GameController.control.vidFourWatched = true;
                }
                else if (TowerToUnlock == 5)
                {
                    GameController.control.vidFiveWatched = true;
                }
                else if (TowerToUnlock == 6)
                {

                    GameController.control.vidSixWatched = true;
                }

                // Called after the flag is assigned, so the save sees the new value.
                GameController.control.Save();
                
                // Applies the same unlocked look that Start gives an already unlocked tower.
                myButton.interactable = false;
                buttonText.text = "Unlocked";
                check.SetActive(true);
                break;

            // A skipped or failed ad only logs, so the flag and the button stay unchanged and the
            // player can press again.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("The ad failed to be shown");
                break;
        }
    }
}
