using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows how many charges the player has, each time it is shown.
/// </summary>
public class GetCharges : MonoBehaviour
{
    void OnEnable()
    {
        UpdateText();
    }

    public void UpdateText()
    {
        GetComponent<Text>().text = "" + GameController.control.charges;
    }
}
