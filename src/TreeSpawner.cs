using UnityEngine;
/// <summary>
/// ExecuteInEditMode lets the spawn and clear flags be toggled in the editor, leaving the trees
/// saved in the scene.
/// </summary>
[ExecuteInEditMode]
public class TreeSpawner : MonoBehaviour
{
    //this class spawns trees in specified areas, useful for reaching edit mode values.
    public int numberOfTrees;
    public GameObject tree;
    public int rangeOfSpawnArea;
    public bool hasSpawned;
    public bool spawnOn;
    public bool clearChildren;
    public bool hasClearedChildren;

    // Use this for initialization
    void Start()
    {
        // Resetting on Start lets a new spawn run each time the scene is loaded or played.
        hasSpawned = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (spawnOn && hasSpawned == false)
        {
        for (int i = 0; i < numberOfTrees; i++)
        {
                    print("meow");
                    //place them randomly in a square around the spawner
                    float xOffset = Random.Range(-rangeOfSpawnArea, rangeOfSpawnArea);
                    float zOffset = Random.Range(-rangeOfSpawnArea, rangeOfSpawnArea);
                    Vector3 pos = new Vector3(transform.position.x + xOffset, 0, transform.position.z + zOffset);
                    GameObject newTree = Instantiate(tree);
                    // Each tree is turned another 90 degrees, so rotations cycle through four
                    // headings.
                    newTree.transform.Rotate(0, 90 * i, 0);
                    newTree.transform.position = pos;
                    // Scale grows by a factor between 1 and 1.5.
                    newTree.transform.localScale *= (Random.value*.5f) + 1f;
                    // Parenting to the spawner is what lets the clear step find and remove the
                    // trees.
                    newTree.transform.SetParent(transform);
                }
            // Setting this flag limits spawning to one run until it is reset.
            hasSpawned = true;
        }
        if(clearChildren && hasClearedChildren == false) {
            //this clears all the trees by going thru all the children and destroying them
            while (transform.childCount > 0)
            {
                foreach (Transform child in transform)
                {
                    DestroyImmediate(child.gameObject);
                }
            }
            hasClearedChildren = true;
        }
    }
}
