/*
 * Runs a player character's attack and summon moves when UI calls them. Each public OnClick or
 * Generate method fires an Animator trigger, then uses Invoke delays so effects happen at points
 * in the animation. The whip sequence raises the static ShootRaycast.shootRayCast flag at 0.25 s,
 * hides Whip at 0.5 s, and restores both 0.5 s after that. The slam and summon sequences show both
 * hand objects when they start and hide them again when the delayed spawn runs. Touching a trigger
 * tagged "MC" from within 2 units reports mission completion to GameManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Invector.CharacterController;
using UnityEngine.Events;

public class CharacterControllerMalee : MonoBehaviour
{


    private Animator charAnimator;

    public GameObject Whip;
    public GameObject PowerEffect;
    public GameObject Foottarget;
    public GameObject leftHand;
    public GameObject rightHand;
    public GameObject Decal;
    public GameObject TargetPosition;
    public v_AISphereSensor TargetSphere;
    public GamePlayController GameManager;

    public GameObject Companion1;
    public GameObject Companion2;
    public GameObject CompanionPrefab;


    public List<GameObject> EnemiesInradius = new List<GameObject>();

    vThirdPersonController ThirdPersonController;
    // Use this for initialization
    void Start()
    {
        // The OnClick and summon methods use these cached components, so calling them before Start
        // has run throws a null reference.
        charAnimator = GetComponent<Animator>();
        ThirdPersonController = GetComponent<vThirdPersonController>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickWhip()
    {
        charAnimator.SetTrigger("Whip");
        // Timeline from the click: the flag turns on at 0.25 s, Whip is hidden at 0.5 s, and
        // ResetWhip clears the flag and shows Whip at 1.0 s.
        Invoke("invokeWhip", 0.5f);
        Invoke("TriggerWhip", 0.25f);
    }
    public void OnClickSlam()
    {
        // The slam is ignored while airborne: no trigger fires, nothing spawns and the hands stay
        // hidden.
        if (ThirdPersonController.isGrounded)
        {
            charAnimator.SetTrigger("slam");
            Invoke("PowerCharge", 0.5f);
            // ShowDecal runs 0.1 s after PowerCharge. Both spawn at TargetPosition's position at
            // the moment they run, not at the moment of the click.
            Invoke("ShowDecal", 0.6f);

            leftHand.SetActive(true);
            rightHand.SetActive(true);
        }
    }
    public void ShowDecal()
    {
        Instantiate(Decal, TargetPosition.transform.position, Quaternion.identity);
        leftHand.SetActive(false);
        rightHand.SetActive(false);
        // The decal spawn, hiding the hands and the sensor's Killinradius all happen together, 0.6
        // s after the click.
        TargetSphere.Killinradius();
    }
    public void PowerCharge()
    {
        Instantiate(PowerEffect, TargetPosition.transform.position, Quaternion.identity);

    }

    public void TriggerWhip()
    {
        ShootRaycast.shootRayCast = true;
    }
    public void invokeWhip()
    {
        Whip.SetActive(false);
        Invoke("ResetWhip", 0.5f);

    }
    public void ResetWhip()
    {
        ShootRaycast.shootRayCast = false;
        Whip.SetActive(true);
    }

    public void GenerateCompanions()
    {
        charAnimator.SetTrigger("Summon");
        // The companions appear 1.25 s after the click. The hands stay visible until then.
        Invoke("InstantiateCompanions", 1.25f);
        leftHand.SetActive(true);
        rightHand.SetActive(true);
    }
    public void InstantiateCompanions()
    {
        // Each call adds two new instances at the Companion1 and Companion2 marker poses. Repeated
        // summons add more copies, and earlier ones stay in the scene.
        Instantiate(CompanionPrefab, Companion1.transform.position, Companion1.transform.rotation);
        Instantiate(CompanionPrefab, Companion2.transform.position, Companion2.transform.rotation);
        leftHand.SetActive(false);
        rightHand.SetActive(false);
    }

    public void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.tag == "MC")
        {
            // A tagged collider that enters the trigger but is 2 units or farther from the
            // character's transform is ignored.
            if (Vector3.Distance(transform.position,Col.transform.position) < 2f)
            {
                print(Col.gameObject.name);
                GameManager.OnMissionComplete();

            }

        }

    }

}
