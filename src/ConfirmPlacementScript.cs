using UnityEngine;

/// <summary>
/// This script lets you confirm placement of a prefab (tower) before committing to a placement
/// </summary>
public class ConfirmPlacementScript : MonoBehaviour {

    /// <summary>
    /// Where we are moving the prefabs to
    /// </summary>
    GameObject MoveToPoint;

    /// <summary>  
    /// Used in conjuction with the above point
    /// </summary>
    public float moveSpeed;

    //used to show direction for the snap tower
    public GameObject directionCubes;

    /// <summary>
    /// fractional move Position
    /// </summary>
    float t;

    /// <summary>
    /// Raycast objects for raycasting w/ our terrain
    /// </summary>
    Ray rayThroughMouse;
    RaycastHit castInfo;

    //combattower for downcast
    CombatTower myTowerInfo;

    //used for delta position check
    Vector2 mousePos;
    Vector2 lastPos;

	// Use this for initialization
	void Start () 
    {
        //load our trashcan prefab to instantiate
        MoveToPoint = Resources.Load("MoveToPoint") as GameObject;

        //instantiate it
        MoveToPoint = Instantiate(MoveToPoint);

        //set Move Speed
        this.moveSpeed = 15;

        //set it's start position equal
        MoveToPoint.transform.position = this.transform.position;


        // The step is the frame's deltaTime times the moveSpeed of 15 set above, taken again each
        // frame. For example, a deltaTime of 0.02 gives 0.3 units that frame.
        t = Time.deltaTime * moveSpeed;

        //downcast to tower
        myTowerInfo = this.GetComponent<CombatTower>();

	}
	
	// Update is called once per frame
    /// <summary>
    /// -Raycast onto the floor
    /// -move towards that position
    /// -snap to floor
    /// </summary>
	void Update ()
    {
        // lastPos starts at zero, so the first frame's delta equals the mouse position.
        mousePos = Input.mousePosition;

        //if the mouse moved
        Vector2 moveDelta = (mousePos - lastPos);

        //update last pos for the next frame
        lastPos = mousePos;

        //check if a touch or a click happened
        Touch[] theTouches = Input.touches;

        //if this guys is being Raycasted to, he's moving
        if (Input.GetKeyDown(KeyCode.Mouse0) || theTouches.Length == 1)
        {
            //if he hasn't been moved that frame
            if (moveDelta == new Vector2(0,0))
            {
                //check that our trashcan exists
                if (MoveToPoint != null)
                {
                    //setup a ray at the position of our mouse
                    rayThroughMouse = Camera.main.ScreenPointToRay(Input.mousePosition);

                    // This ray is drawn in the Scene view for 10 seconds.
                    Debug.DrawRay(rayThroughMouse.origin, rayThroughMouse.direction * 100, Color.cyan, 10);

                    //check if we've hit our terrain
                    if (Physics.Raycast(rayThroughMouse.origin, rayThroughMouse.direction, out castInfo)
                        && castInfo.collider != null)
                    {
                        print(castInfo.collider.tag);

                        //if we hit terrain
                        if (castInfo.collider.tag == "Floor")
                        {
                            float castDistance = castInfo.distance;
                            // A click or touch only retargets on a frame when the pointer did not
                            // move. Only hits tagged Floor move the target, which lands at the hit
                            // point.
                            MoveToPoint.transform.position
                                = rayThroughMouse.GetPoint(castDistance);
                        }
                    }
                }
            }
        }

        //check if the difference is less than the epsilon (move delta)
        if (MoveToPoint != null)
        {
            // The tower follows only while its height is within 0.09 of the target's. A floor hit
            // at another height leaves it where it is.
            if (Mathf.Abs(this.gameObject.transform.position.y - MoveToPoint.transform.position.y) < 0.09f)
            {
                //move towards it
                t = Time.deltaTime * moveSpeed;
                this.transform.position =
                Vector3.MoveTowards(this.transform.position, MoveToPoint.transform.position,t);
            }
        }




        //if the tower is placed, get rid of these scripts
        if (myTowerInfo.state == 1)
        {
            if (directionCubes != null)
            {
                Destroy(directionCubes);
            }
            // Once state reaches 1, the direction cubes, the move target and this component are
            // removed, and the tower stops following input.
            Destroy(MoveToPoint);
            Destroy(this);
        }
	}
}
