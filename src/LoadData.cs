using UnityEngine;

public class LoadData : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Runs once on start, so the scene advances immediately.
        GameController.control.cycleScene();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
