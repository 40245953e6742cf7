/*
 * Unlocks a level-select button when it starts: if GameController.control.level has reached
 * buttonLevel, the button is clickable and white; otherwise it is disabled and gray.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivateLevel : MonoBehaviour {
	private Button myButton;
	private Image bg;
	public int buttonLevel;
	// Use this for initialization
	void Start () {
	
		myButton=GetComponent<Button>();
		bg=GetComponent<Image>();
		if(GameController.control.level>=buttonLevel)
		{
		myButton.interactable=true;
		bg.color=Color.white;
		}
		else
		{
		myButton.interactable=false;
		bg.color=Color.gray;
		}
	}
}
