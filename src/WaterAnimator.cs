using UnityEngine;

/// <summary>
/// Shows one water frame at a time and switches after frameDelay seconds.
/// </summary>
public class WaterAnimator : MonoBehaviour {
    public GameObject[] waterFrames;
    public int currentFrame;
    public float frameDelay;

    public float lastFrameChange;

    // Use this for initialization
    void Start () {
        currentFrame = 0;
        lastFrameChange = 0;
        // waterFrames must hold at least one frame, or this index throws.
        waterFrames[currentFrame].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
        
        if (Time.time - lastFrameChange > frameDelay)
        {
            cycleFrame();
        }
    }

    void cycleFrame()
    {
        waterFrames[currentFrame].SetActive(false);

        if (currentFrame == waterFrames.Length-1)
        {
            // Wraps to just before frame 0, so the step below shows frame 0 next.
            currentFrame = -1;
        }

        if (currentFrame != waterFrames.Length - 1)
        {
            waterFrames[currentFrame + 1].SetActive(true);
            currentFrame += 1;
            // The timer restarts with every frame shown, the wrap to frame 0 included.
            lastFrameChange = Time.time;
        }
    }
}
