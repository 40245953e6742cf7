using UnityEngine;

public class Critter : MonoBehaviour {

    int moveDirection;
    public bool rotateModel;

    public float moveSpeed;

    Vector3 position;
    string pathName;

    public GameObject critterPrefab;
    GameObject critter;
    float distance;
    Vector3[] critterPath;

    float pathLength;

	// Use this for initialization
	void Start () {
        pathName = GetComponent<iTweenPath>().pathName;
        critterPath = iTweenPath.GetPath(pathName);
        // The length turns distance travelled into a 0..1 path fraction; for example, 5 along a
        // path of length 20 gives 0.25.
        pathLength = iTween.PathLength(critterPath);
        critter = Instantiate(critterPrefab, this.transform.position, Quaternion.identity);
        critter.transform.SetParent(this.transform);

        //if we want the critter to move in reverse
        if (rotateModel)
        {
            distance = pathLength;
            // Reverse critters start at the far end with a negated speed, so distance shrinks
            // toward 0.
            moveSpeed = -moveSpeed;
        }
        else
        {
            distance = 0f;
        }
	}
	
	// Update is called once per frame
	void Update () {


        distance += moveSpeed * Time.deltaTime;

        //calculate our t
        float t = (distance / pathLength);

        //if it's greater than 1, reset
        if (t >= 1)
        {
            // Passing either end wraps around: forward critters restart at the start, and reverse
            // ones restart at the end.
            t = 0;
            distance = 0;
        }
        if(t < 0)
        {
            t= 1;
            distance = pathLength;
        }
        iTween.PutOnPath(critter,critterPath, t);

        //get where I am looking
        Vector3 inFrontPos = iTween.PointOnPath(critterPath, t + 0.01f);

        //get the difference
        Vector3 lookPos = inFrontPos - critter.transform.position;

        //multhiply our look position times some distance, cause subtracting them gives us the opposit direction
        Vector3 rotate = lookPos * 1000; 

        //apply!
        critter.transform.LookAt(critter.transform.position + rotate);
	}
}
