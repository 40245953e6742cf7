using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only stores floor objects, their original colors and a glow color.
/// </summary>
public class floorGlow : MonoBehaviour {
    public List<GameObject> floorObjects;
    public List<Color> originalFloorColors;
    bool colorChangeOn = false;
    bool revertColorOn = false;
    public Color changeColor;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
