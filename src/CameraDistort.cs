/*
 * Plays a one-second pulsing chromatic aberration and vignette on the main camera, which must
 * carry a VignetteAndChromaticAberration effect. Calling distort() stores the amplitude and speed
 * and starts the timer. Update then drives both values from a cosine of Time.time, and once the
 * pulse ends it lowers each by 0.5 per frame while it is above zero.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraDistort : MonoBehaviour 
{
    VignetteAndChromaticAberration cEffect;
    float startTime;
    float duration;
    bool distortOn;
    float amplitude;
    float speed;

    // Use this for initialization
    void Start () 
    {
        cEffect = Camera.main.GetComponent<VignetteAndChromaticAberration>();
        duration = 1;
        startTime = 0;
        distortOn = false;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (distortOn && Time.time - startTime < duration)
        {
            // The value swings between -0.5 and 1.5 times the amplitude, so an amplitude of 2
            // gives -1 to 3, and intensity follows at half scale.
            cEffect.chromaticAberration = amplitude * Mathf.Cos(speed * Time.time) + (0.5f * amplitude);
            cEffect.intensity = 0.5f * (amplitude * Mathf.Cos(speed * Time.time) + (0.5f * amplitude));
        }
        else
        {
            distortOn = false;

            if (cEffect.chromaticAberration > 0)
            {
                cEffect.chromaticAberration -= 0.5f;
            }
            
            if (cEffect.intensity > 0)
            {
                cEffect.intensity -= 0.5f;
            }
        }
	}

    public void distort(float iAmplitude, float iSpeed)
    {
        amplitude = iAmplitude;
        speed = iSpeed;
        startTime = Time.time;
        distortOn = true;
    }
}
