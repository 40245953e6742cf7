/*
 * Switches an end-game button between spending a charge and earning charges from a rewarded ad.
 * The mode is decided from GameController.control.charges when the object is enabled, and again
 * after a finished ad. Spending a charge restores half health and resumes play. A finished ad adds
 * two charges, refreshes the charge display and re-evaluates the button.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class UseOrGetCharge : MonoBehaviour
{
    /// <summary>
    /// Holds the mode picked when the text was last set; UseButton reads this cached value instead
    /// of the charge count.
    /// </summary>
    bool useCharge;
    public Text buttonText;
    public GameObject endGameComponents;
    GUIScript gui;
    GetCharges chargesText;
    // Use this for initialization
    void Awake()
    {
        chargesText = FindObjectOfType<GetCharges>();
        gui = FindObjectOfType<GUIScript>();
    }

    private void OnEnable()
    {
        if (GameController.control.charges > 0)
        {
            buttonText.text = "Use\nCharge";
            useCharge = true;
        }

        // Together with the check above this covers every count, for example 1 gives Use, while 0
        // or -1 gives Get.
        if (GameController.control.charges <= 0)
        {
            buttonText.text = "Get\ncharges";
            useCharge = false;
        }
    }

    void UpdateButton()
    {
        if (GameController.control.charges > 0)
        {
            buttonText.text = "Use\nCharge";
            useCharge = true;
        }

        if (GameController.control.charges <= 0)
        {
            buttonText.text = "Get\ncharges";
            useCharge = false;
        }
    }

    public void UseButton()
    {
        print("1");
        if (useCharge)
        {
            GameController.control.charges--;
            gui.RestoreHalfHealth();
            // Hiding the end-game panel and clearing the game-over flag together return the player
            // to play.
            endGameComponents.SetActive(false);
            PauseScript.isGameOver = false;
            print("2");
        }
        else
        {
            ShowRewardAd();
            Debug.Log("Iphone");
            print("3");
        }
    }

    public void ShowRewardAd()
    {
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
                // For example, 0 charges becomes 2, and UpdateButton then switches the button to
                // Use.
                GameController.control.charges += 2;
                chargesText.UpdateText();
                UpdateButton();
                break;

            case ShowResult.Skipped:
                Debug.Log("The ad was skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("The ad failed to be shown");
                break;
        }
    }
}
