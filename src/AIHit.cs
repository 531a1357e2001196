/*
 * Drives an AI character's physics and death sequence. It pushes the rigidbody upward each frame,
 * can switch off navigation for an extra upward push, and on release shows a soul, increments the
 * controller's static tutorial counter, then hides and retags itself.
 */
using UnityEngine;
using UnityEngine.AI;

public class AIHit : MonoBehaviour
{
    GamePlayController Controller;
    public GameObject Soul;
    public GameObject Score;
    Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        // OnShowScore relies on this lookup, so it must run after Start.
        Controller = FindObjectOfType<GamePlayController>();
        rb = transform.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
     void Update()
    {
        rb.AddForce(Vector3.up * 200);
    }
    void OnCollisionEnter(Collision Col)
    {
       
    }

    public void AddFore(float Force)
    {
        print("SAD");
        transform.GetComponent<NavMeshAgent>().enabled = false;
        rb.AddForce(Vector3.up * Force);
       
        


    }
    public void OnTriggerEnter(Collider Col)
    {
       
           
        
    }
    public void ReleaseSoul()
    {
        // Starts a timed chain: showSoul runs 3 seconds later, then DestroyDead 3 seconds after
        // that, 6 seconds in total.
        Invoke("showSoul", 3f);
    }
    public void showSoul()
    {
        // Making the body kinematic means the upward force from Update no longer moves it.
        rb.isKinematic = true;
        Soul.SetActive(true);
       GamePlayController.tutorialCounter++;
        Invoke("DestroyDead", 3f);
    }
    public void DestroyDead()
    {
        gameObject.SetActive(false);
        gameObject.tag = "Finish";
    }
    public void OnShowScore()
    {
        Controller.AddscoreFun();
        Score.SetActive(true);
    }
}
