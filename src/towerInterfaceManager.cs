/*
 * Drives the tower build and sell menu from player clicks and the shared GUIScript.state value.
 * Update debounces clicks or single touches into checkPlayerSelection, which selects a clicked
 * CombatTower (state 3) or clears the selection. Once the state reaches 2 (a bought tower waiting
 * to be placed) or 3, Update opens the matching button set. The button handlers confirm, cancel,
 * rotate or sell, then set the state back to 0 and close the menu. Energy refunds scale with tower
 * ID through returnEnergy.
 */
using UnityEngine;
using UnityEngine.UI;

public class towerInterfaceManager : MonoBehaviour
{
	public GameObject cancelButton;
	public GameObject SellButton;
	public GameObject confirmPlacementButton;
	public GameObject RotateButton;
	public GameObject extraRotate;
	public GameObject extraRotateBackground;
	public GameObject backGround;

	/// <summary>
	/// Fraction of a tower's cost refunded on sale; returnEnergy multiplies the cost by it.
	/// </summary>
	public float percentTowerEnergyReturn;

	public AudioSource click;

	private Color32 selectColor = new Color32(233, 255, 0, 1);
	/// <summary>
	/// Fully opaque highlight given to the selected tower's line, while lineColor holds the colour
	/// it is restored to.
	/// </summary>
	private Color32 lineSelectColor = new Color32(233, 255, 0, 255);
	private Color32 lineColor = new Color32(80, 174, 221, 255);
	private bool hasSelectedTower;
	public bool hasPressedButton;
	/// <summary>
	/// Set once the menu is shown, so Update plays the click and opens the menu only once per
	/// selection instead of every frame.
	/// </summary>
	private bool isMenuOut;

	private Ray mouseRay;
	private RaycastHit hitInfo;
	/// <summary>
	/// Minimum seconds between handled clicks; lastSelectTime starts at 0, so clicks in the first
	/// 0.3 seconds of play are ignored.
	/// </summary>
	private float selectDelay;
	private float lastSelectTime;

	/// <summary>
	/// Static, so every instance and other scripts share one selected tower.
	/// </summary>
	public static Transform selectedTowerTransform;

	private Color32 tempColor = new Color32(0, 0, 0, 0);
	void Awake ()
	{
		isMenuOut = false;
		selectDelay = .3f;
		hasSelectedTower = false;
		cancelButton.SetActive (false);
		backGround.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A held single touch is true every frame, so the delay check below limits it to one
		// selection per 0.3 seconds.
		if (Input.GetMouseButtonDown (0) || Input.touches.Length == 1) 
		{
			if(Time.time-lastSelectTime>selectDelay){
				lastSelectTime = Time.time;
				checkPlayerSelection ();
			}
		}

	
		if (GUIScript.state == 2 && !isMenuOut) 
		{
			click.Play ();
			HandleMenuSituation (true, 0);
		}
		else if(GUIScript.state == 3 && !isMenuOut && selectedTowerTransform != null){
			//Handles LineRenderer color changes which were in Update somewhere else before
			if(selectedTowerTransform.GetComponent<CombatTower>().towerID == 4 || selectedTowerTransform.GetComponent<CombatTower>().towerID == 3){
				// Towers with ID 3 or 4 use red; all others use blue.
				tempColor = new Color32(255,0,0,255);
				lineColor = new Color32(255,0,0,255);
			}
			else{
				tempColor = new Color32(80, 174, 221, 255);
				lineColor = new Color32(80, 174, 221, 255);
			}

			selectedTowerTransform.gameObject.GetComponentInChildren<LineRenderer> ().SetColors (lineSelectColor, lineSelectColor);
			click.Play ();
			HandleMenuSituation (true, 1);
		}
	}

	/// <summary>
	/// Refunds the full cost (percent 1) of the tower being placed, e.g. ID 3 gives (3+1)*50 = 200
	/// energy.
	/// </summary>
	public void cancelBuild(){
		//The GUIScript.energy refund functionality here takes into account the tower type because the different tower
		//types cost differnt amounts with the way the code is set currently
		if (GUIScript.state == 2) {

			//The GUIScript.energy refund functionality here takes into account the tower type because the different tower
			//types cost differnt amounts with the way the code is set currently
			returnEnergy (GUIScript.selectedTower, 1);

			Destroy (GUIScript.towerBought);

			//Handles LineRenderer color changes which were in Update somewhere else before
			if(GUIScript.selectedTower == 4 || GUIScript.selectedTower == 3){
				tempColor = new Color32(255,0,0,255);
				lineColor = new Color32(255,0,0,255);
			}
			else{
				tempColor = new Color32(80, 174, 221, 255);
				lineColor = new Color32(80, 174, 221, 255);
			}
			if(gameObject.GetComponentInChildren<Light>() != null){
				selectedTowerTransform.gameObject.GetComponentInChildren<Light>().intensity = 4.5f;
				selectedTowerTransform.gameObject.GetComponentInChildren<Light>().color = tempColor;
				selectedTowerTransform.gameObject.GetComponentInChildren<LineRenderer> ().SetColors (lineColor, lineColor);
			}

			// Clears every piece of placement state so the next click starts from state 0.
			GUIScript.towerBought = null;
			GUIScript.selectedTower = -1;
			GUIScript.state = 0;
			HandleMenuSituation (false, 0);
			hasSelectedTower = false;
			selectedTowerTransform = null;


		}
	}

	/// <summary>
	/// A raycast that hits no collider leaves the selection unchanged.
	/// </summary>
	void checkPlayerSelection ()
	{
		mouseRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (mouseRay.origin, mouseRay.direction, out hitInfo)) {
			// Selection only starts from the idle state, so a tower can't be picked while another
			// is being placed.
			if(hitInfo.collider.gameObject.GetComponent<CombatTower>() && !hasSelectedTower && GUIScript.state == 0)
			{
				GUIScript.state = 3;
				selectedTowerTransform = hitInfo.transform;
				hasSelectedTower = true;
			}
			else if(hitInfo.collider.tag != "Button" && hasSelectedTower){

				//Handles LineRenderer color changes which were in Update somewhere else before
				if(selectedTowerTransform.GetComponent<CombatTower>().towerID == 4 || selectedTowerTransform.GetComponent<CombatTower>().towerID == 3){
					tempColor = new Color32(255,0,0,255);
					lineColor = new Color32(255,0,0,255);
				}
				else{
					tempColor = new Color32(80, 174, 221, 255);
					lineColor = new Color32(80, 174, 221, 255);
				}

				// Restores the tower's normal line colour before the selection is dropped.
				selectedTowerTransform.gameObject.GetComponentInChildren<LineRenderer> ().SetColors (lineColor, lineColor);
				hasSelectedTower = false;
				selectedTowerTransform = null;
				HandleMenuSituation (false, 0);
				GUIScript.state = 0;
				GUIScript.selectedTower = -1;
				
			}
		}
	}

	public void rotateTower(){
		if( selectedTowerTransform != null)
		{
			// Turns the tower 90 degrees about the world up axis through its own position, so it
			// spins in place.
			selectedTowerTransform.RotateAround( selectedTowerTransform.transform.position, Vector3.up, 90);
			click.Play ();
		}
	}

	/// <summary>
	/// Does nothing unless a bought tower exists and the game is in the placement state.
	/// </summary>
	public void ConfirmTowerPlacement(){
		if (GUIScript.towerBought != null && GUIScript.state == 2) {

			CombatTower placedTower = GUIScript.towerBought.GetComponent<CombatTower>();
			//Handles LineRenderer color changes which were in Update somewhere else before
			if(GUIScript.selectedTower == 4 || GUIScript.selectedTower == 3){
				tempColor = new Color32(255,0,0,255);
				lineColor = new Color32(255,0,0,255);
			}
			else{
				tempColor = new Color32(80, 174, 221, 255);
				lineColor = new Color32(80, 174, 221, 255);
			}
			if(GUIScript.towerBought.GetComponentInChildren<Light>() != null){
				GUIScript.towerBought.GetComponentInChildren<Light>().intensity = 4.5f;
				GUIScript.towerBought.GetComponentInChildren<Light>().color = tempColor;
			}
			GUIScript.towerBought.GetComponentInChildren<LineRenderer> ().SetColors (lineColor, lineColor);

			// Marks the tower as placed and records when, then lets GridSnapper act on it and
			// removes its Rigidbody.
			placedTower.state = 1;
			placedTower.creationTime = Time.time;
			GUIScript.towerBought.GetComponent<GridSnapper>().enabled = true;
			if(GUIScript.towerBought.GetComponent<Rigidbody>() != null){
				Destroy(GUIScript.towerBought.GetComponent<Rigidbody> ());
			}

			hasSelectedTower = false;
			selectedTowerTransform = null;
			GUIScript.state = 0;
			GUIScript.selectedTower = -1;
			GUIScript.hasPlacedATower = true;
			HandleMenuSituation (false, 0);
		}
	}

	public void sellTower(){
		// Assumes a tower is selected; with selectedTowerTransform null this line throws.
		int tower = selectedTowerTransform.gameObject.GetComponent<CombatTower>().towerID;
		//The GUIScript.energy refund functionality here takes into account the percent money return AND the tower type because the different tower
		//types cost differnt amounts with the way the code is set currently
		returnEnergy (tower, percentTowerEnergyReturn);

		Destroy (selectedTowerTransform.gameObject);
		hasSelectedTower = false;
		selectedTowerTransform = null;
		GUIScript.state = 0;
		HandleMenuSituation (false, 0);
	}

	/// <summary>
	/// A tower costs (ID+1)*50; e.g. ID 2 with percent 0.5 gives 3*50*0.5 = 75. The cast drops any
	/// fraction.
	/// </summary>
	void returnEnergy(int IDNum, float percentReturn){
		GUIScript.energy += (int)( (IDNum+1) * 50 * percentReturn);
	}

	/// <summary>
	/// menuState 0 shows the placement buttons and 1 shows rotate and sell; closing hides all of
	/// them at once.
	/// </summary>
	void HandleMenuSituation (bool activeState, int menuState){
		if (!activeState && isMenuOut) {

			extraRotateBackground.SetActive (false);
			extraRotate.SetActive (false);
			RotateButton.SetActive (false);
			SellButton.SetActive (false);
			confirmPlacementButton.SetActive (false);
			cancelButton.SetActive (false);
			backGround.SetActive(false);

			isMenuOut = false;
		} else if(!isMenuOut) {
			// Any other menuState value shows only the background.
			switch (menuState) {
			case 0:
				extraRotateBackground.SetActive(true);
				extraRotate.SetActive(true);
				confirmPlacementButton.SetActive (true);
				cancelButton.SetActive (true);
				break;
			case 1:
				RotateButton.SetActive (true);
				SellButton.SetActive (true);
				break;
			}
			backGround.SetActive(true);
			isMenuOut = true;
		}
	}

	/// <summary>
	/// Only sets the flag; this manager never reads or clears it.
	/// </summary>
	public void makeSelectTrue(){
		hasPressedButton = true;
	}

}
