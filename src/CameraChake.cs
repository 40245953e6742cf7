using UnityEngine;

public class CameraChake : MonoBehaviour {
	public float shakeTime;

	public float shake =.1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Each frame adds a fresh random offset to the current position while shakeTime is
		// non-negative. No shaking happens once the game is over.
		if(shakeTime >=0 && PauseScript.isGameOver==false)
		{
			Vector2 shakePosition= Random.insideUnitCircle *shake;
			transform.position = new Vector3(
				transform.position.x + shakePosition.x, 
				transform.position.y + shakePosition.y, 
				transform.position.z);
			shakeTime-=Time.deltaTime;
		}
	
	}
	public void shakeCamera(float time, float strength)
	{
		// A new call replaces the time and strength of any shake already running.
		shakeTime =time;
		shake = strength;
	}
}
