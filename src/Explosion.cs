/*
 * Plays a flipbook explosion by showing one frame object at a time and advancing every frameDelay
 * seconds, then hides the last frame and destroys the object frameDelay seconds later.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	public GameObject[] explosionFrames;
	public int currentFrame;
	public float frameDelay;
	public float lastFrameChange; 
	
	void Start () {
		currentFrame = 0;
		lastFrameChange = 0;
		explosionFrames[currentFrame].SetActive(true);	
	}
	
	void Update () {
		if( Time.time-lastFrameChange > frameDelay ){
			cycleFrame();
		}
	}
	
	void cycleFrame(){
		explosionFrames[currentFrame].SetActive(false);
		if(currentFrame == (explosionFrames.Length-1) ){
			
			Destroy(this.gameObject, frameDelay);
		}
		if( currentFrame != explosionFrames.Length-1 ){
			explosionFrames[currentFrame+1].SetActive(true);
			currentFrame = currentFrame+1;
			lastFrameChange = Time.time;
		}
	}
}
