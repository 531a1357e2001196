/*
 * Spawns a copy of SpawnPrefabs at this object's position and rotation on request.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    
    public GameObject SpawnPrefabs;

    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    public void instantiatePedestrian()
    {
        Instantiate(SpawnPrefabs, transform.position, transform.rotation);
    }
}
