using UnityEngine;

public class CameraBoundary : MonoBehaviour {
    //set x and z equal to this object's position
    public float posX;
    public float posZ;
	
    //turn off mesh on awake and set our x and z values
	void Awake () {
        // The position is cached in Awake, so CameraPan.Start, which runs after every Awake, reads
        // it. Moving a marker later does not change the pan limits.
        posX = this.transform.position.x;
        posZ = this.transform.position.z;
        // Boundary markers are invisible at runtime and only mark the limits.
        this.gameObject.GetComponent<MeshRenderer>().enabled = false;

	}

    void Update () {

    }
}
