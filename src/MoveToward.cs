/*
 * Snaps the CameraPan object onto this object at start, then moves this object toward it each
 * frame at speed units per second.
 */
using UnityEngine;

public class MoveToward : MonoBehaviour {

    private CameraPan cameraPan;
    private Transform target;
    public float speed;

    void Start () {
        cameraPan = FindObjectOfType<CameraPan>();
        target = cameraPan.transform;
        target.position = transform.position;
    }
	
	// Update is called once per frame
	void Update () {

        float step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target.position, step);
    }
}
