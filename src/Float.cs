/*
 * Bobs an object up and down by moving it each frame by floatFactor times the cosine of time plus
 * a slowly, randomly drifting phase; a floatFactor of zero is replaced with a random one below
 * 0.15.
 */
using UnityEngine;

public class Float : MonoBehaviour {
	public float startYPos;
	public float creationIndex;
    public float floatFactor;
		
	void  Start (){
		creationIndex = (transform.localScale.y/50.0f + 0.1f*Random.value);
		startYPos = transform.position.y;
        if (floatFactor == 0)
        {
            floatFactor = 0.15f * Random.value;
        }
	}
	void  Update (){
		FloatObject();
	}
		
	void  FloatObject (){
		creationIndex+= 0.01f*Random.value;
        transform.Translate(0,floatFactor*Mathf.Cos(Time.time+ creationIndex),0);
	}
}
