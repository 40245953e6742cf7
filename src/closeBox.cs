/*
 * Plays the clip, hides the box, then destroys it two seconds later.
 */
using UnityEngine;

public class closeBox : MonoBehaviour {
    public GameObject box;
    public AudioSource myAudio;

    public void Close() {
        myAudio.PlayOneShot(myAudio.clip);
        box.SetActive(false);
        Destroy(box, 2f);
    }

}
