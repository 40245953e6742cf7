using UnityEngine;
using UnityEngine.UI;

public class scrollBarScaler : MonoBehaviour
{
	void Awake(){
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
