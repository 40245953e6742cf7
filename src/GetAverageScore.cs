/*
 * Once at start, averages two level scores from the scene's GameController and shows the result in
 * this object's Text, without refreshing later.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetAverageScore : MonoBehaviour {

    public int levelA;
    public int levelB;

    private GameController controller;
    private Text myText;

    void Start () {
        controller = FindObjectOfType<GameController>();
        // Levels are 1-based: levelA of 1 reads scores[0].
        float avg = .5f*(controller.scores[levelA-1] + controller.scores[levelB-1]);
        myText = GetComponent<Text>();
        myText.text = "Current Average: " + avg + "%";
    }
    

    // Update is called once per frame
    void Update () {
	
	}
}
