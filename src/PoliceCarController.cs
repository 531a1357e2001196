/*
 * Spawns two copies of a police prefab at the positions and rotations of p1 and p2, 0.3 seconds
 * after setting AutoMoveAndRotate's static Stopit flag to false.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class PoliceCarController : MonoBehaviour
{
    public GameObject PolicePrefabs;
    public GameObject p1;
    public GameObject p2;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void ShowPoliceOfficer()
    {
        AutoMoveAndRotate.Stopit = false;
        // Invoke finds the method by its name string, so renaming ShowOffice without updating this
        // string stops the spawn from ever running.
        Invoke("ShowOffice", 0.3f);
    }

    public void ShowOffice()
    {
        Instantiate(PolicePrefabs, p1.transform.position, p1.transform.rotation);
        Instantiate(PolicePrefabs, p2.transform.position, p2.transform.rotation);
    }
}
