using UnityEngine;

public class CameraChake : MonoBehaviour {
	public float shakeTime;

	public float shake =.1f;
	Vector3 offset;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Each frame takes back the last frame's offset and adds a fresh random one while shakeTime
		// is non-negative, so the camera comes back to its place. No shaking happens once the game
		// is over.
		transform.position -= offset;
		offset = new Vector3(0, 0, 0);
		if(shakeTime >=0 && PauseScript.isGameOver==false)
		{
			Vector2 shakePosition= Random.insideUnitCircle *shake;
			offset = shakePosition;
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
