using UnityEngine;

public class destroyPedestrian : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void DestroyPed() {
        // Name must match DestroyNow; renaming it breaks this silently.
        Invoke("DestroyNow", 3);
    }
    public void DestroyNow() {
        // Deactivated, not destroyed, so it can be reused.
        gameObject.SetActive(false);
    }
}
