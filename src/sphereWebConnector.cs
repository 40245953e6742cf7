/* 
	The objective of this script is to have lines (sphere webs) connect to neighboring spheres created during 
	the "build phase".
*/
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class sphereWebConnector : MonoBehaviour {
	// variables
	private List<GameObject> sphereNeighbors;
	public float sphereRange; // this'll be public in case we need to adjust 
	private SphereCollider myRangeBubble;
	private LineRenderer myLineRenderer;

	private Transform sphereOneTransform;

	void Start(){
		myLineRenderer = GetComponent<LineRenderer> (); 

		// Grabbing the first child's transform
		sphereOneTransform = this.transform.GetChild (0);
	}

	void Update(){
		// assignment of pos

		foreach (Transform line in GetComponentsInChildren<Transform>()) {
			myLineRenderer.SetPosition(line.GetSiblingIndex(), line.transform.position);
		}

		myLineRenderer.SetPosition (8, sphereOneTransform.position);

	}
}
