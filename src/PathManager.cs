using UnityEngine;

public class PathManager : MonoBehaviour {

	/// <summary>
	/// Public so Unity serializes it and other scripts can read it.
	/// </summary>
	public Vector3[] pathVectors;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
