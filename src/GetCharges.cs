using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows how many charges the player has.
/// </summary>
public class GetCharges : MonoBehaviour
{
    void Start()
    {
        UpdateText();
    }

    public void UpdateText()
    {
        GetComponent<Text>().text = "" + GameController.control.charges;
    }
}
