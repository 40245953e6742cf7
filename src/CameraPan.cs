using UnityEngine;

public class CameraPan : MonoBehaviour 
{
    #region Fields

    public int speed;
    public float xMoveDelta;
    public float yMoveDelta;
    public float xmin;
    public float xmax;
    public float zmin;
    public float zmax;

    RaycastHit hitInfo;
    Ray mouseRay;

    /// <summary>
    /// These are evaluated when the component is constructed, so both start at the screen centre.
    /// </summary>
    Vector2 mousePos = new Vector2((Screen.width / 2), (Screen.height / 2));
    Vector2 lastPos = new Vector2((Screen.width / 2), (Screen.height / 2));

    #endregion


    #region Unity Methods

    void Start () 
    {
        // The limits are the extremes over all markers. For example, markers at x -5, 2 and 8 give
        // xmin -5 and xmax 8. With no markers, xmin stays 1000 and xmax stays -1000.
        CameraBoundary[] boundaries = GameObject.FindObjectsOfType<CameraBoundary>();

        //assign initial boundries
        //will increment later
        float xMin = 1000f, zMin = 1000f, xMax = -1000f, zMax = -1000f;
        for (int i = 0; i < boundaries.Length; i++)
        {
            //if we find a right most x
            if (boundaries[i].posX > xMax)
                //assign it to the max
                xMax = boundaries[i].posX;

            //is we find a left most x
            if (boundaries[i].posX < xMin)
                //assign min to it
                xMin = boundaries[i].posX;

            //if we find a front most z
            if (boundaries[i].posZ > zMax)
                //assign max to it
                zMax = boundaries[i].posZ;
            //if we find a back most z
            if (boundaries[i].posZ < zMin)
                //assign min to it
                zMin = boundaries[i].posZ;
        }
        //assign these into our fields permantaly
        xmin = xMin;
        xmax = xMax;
        zmin = zMin;
        zmax = zMax;
	}
	
	void Update () 
    {
        Touch[] theTouches = Input.touches;

        // Any touch count other than one falls through to the mouse branch. The touch branch casts
        // its ray from the touch point.
        if (theTouches.Length == 1)//has to be touching for this to work
        {
            //if the touch is a finger move
            if (theTouches[0].phase == TouchPhase.Moved)
            {
                //check raycast
                mouseRay = Camera.main.ScreenPointToRay(theTouches[0].position);

                 //terrain collider
                if (Physics.Raycast(mouseRay.origin, mouseRay.direction, out hitInfo) && hitInfo.collider.tag != "GUI")
                {
                    //get the delta position
                    Vector2 moveDelta = theTouches[0].deltaPosition;

                    //get our screen coords separate
                    float yMovement = (speed * moveDelta.y * yMoveDelta * Time.deltaTime) * -1;
                    // The deltas are negated so the view follows the finger. Screen y maps onto
                    // local z, and the position is clamped to the boundary box afterwards. For
                    // example, speed 1, delta 10, yMoveDelta 0.5 and deltaTime 0.02 give -0.1.
                    float xMovement = (speed * moveDelta.x * xMoveDelta * Time.deltaTime) * -1;

                    //move our camera
                    this.gameObject.transform.Translate(xMovement, 0, yMovement);

                    //clamp position between our boundaries
                    transform.position = new Vector3(Mathf.Clamp(transform.position.x, xmin, xmax),
                        this.gameObject.transform.position.y, Mathf.Clamp(transform.position.z, zmin, zmax));
                }          
            }
        }

        else if (Input.mousePresent)
        {
            // lastPos is refreshed even while no button is held, so the first drag frame does not
            // jump by the movement made before the press.
            mousePos = Input.mousePosition;

            //if the mouse moved
            Vector2 moveDelta = (mousePos - lastPos);

            //update last pos for the next frame
            lastPos = mousePos;

            //if the mouse is down
            if (Input.GetMouseButton(0))
            {
                //check raycast
                mouseRay = Camera.main.ScreenPointToRay(mousePos);

                //terrain collider
                if (Physics.Raycast(mouseRay.origin, mouseRay.direction, out hitInfo) && hitInfo.collider.tag != "GUI")
                {
                    //get our screen coords separate
                    float yMovement = moveDelta.y * yMoveDelta * Time.deltaTime * -1;
                    // The mouse path uses no speed factor but scales by 10 in Translate instead.
                    float xMovement = moveDelta.x * xMoveDelta * Time.deltaTime * -1;

                    //move our camera
                    this.gameObject.transform.Translate((10 * xMovement), 0, 10 * yMovement);

                    //clamp position between our boundaries
                    transform.position = new Vector3(Mathf.Clamp(transform.position.x, xmin, xmax),
                        this.gameObject.transform.position.y, Mathf.Clamp(transform.position.z, zmin, zmax));
                }
            }
        }
    }

    #endregion
}
