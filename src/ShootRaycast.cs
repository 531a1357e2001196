/*
 * Each frame, this draws a line from gunEnd and, while the static shootRayCast flag is set, casts
 * a ray from the TPS camera along its forward direction up to WeaponRange. The line ends at the
 * hit point, at full range, or at rayEnd when the flag is clear. Objects tagged "Enemy" that are
 * hit are knocked back and have their vCharacter health set to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Invector.CharacterController;

public class ShootRaycast : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by every instance, and the ray fires on every frame while it
    /// stays true.
    /// </summary>
    public static bool shootRayCast = false;
    public int gunDamage = 1;
    public float fireRate = 0.25f;
    public float WeaponRange = 50f;
    public float hitForce = 100f;
    public Transform gunEnd;
    public Transform Reflectnormalize;
    public Transform rayEnd;
    public Camera TPS;
   
    private AudioSource gunAudio;
    public LineRenderer laserLine;
    private float nextFire;

    WaitForSeconds shotDuration = new WaitForSeconds(1f);
    Vector3 helperVector;

    void Start()
    {
        gunAudio = GetComponent<AudioSource>();
    }

   void Update()
    {
        laserLine.SetPosition(0, gunEnd.position);

        if (shootRayCast == true)
        {
            nextFire = Time.time + fireRate;

            StartCoroutine(ShotEffect());

            // Viewport point (0.5, 0.5) is the screen center; z of 0 means zero distance, so the
            // ray starts at the camera.
            Vector3 rayOrigin = TPS.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));

            RaycastHit hit;


            if (Physics.Raycast(rayOrigin, TPS.transform.forward, out hit, WeaponRange))
            {
                laserLine.SetPosition(1, hit.point);
                if (hit.transform.tag == "Enemy")
                {
                    helperVector = transform.position - hit.transform.position;
                    helperVector.Normalize();
                     Vector3 point = hit.point - Reflectnormalize.position;
                     Vector3 r = Vector3.Reflect(point, hit.normal);
                    
                    // The body is made non-kinematic first so that the two forces below can move
                    // it.
                    hit.transform.GetComponent<Rigidbody>().isKinematic = false;
                    hit.transform.GetComponent<Rigidbody>().AddForce(hit.normal * 18000);
                    hit.transform.GetComponent<Rigidbody>().AddForce(hit.transform.up * 5000);
                    hit.transform.GetComponent<vCharacter>().currentHealth = 0;
                }
            }
            else
            {
                // With no hit, the line ends WeaponRange units along the camera's forward
                // direction (50 units by default).
                laserLine.SetPosition(1, (rayOrigin + (TPS.transform.forward * WeaponRange)));
            }

        }
        else
        {
            laserLine.SetPosition(1, rayEnd.position);
       }
        }

    IEnumerator ShotEffect()
    {

        yield return shotDuration;

    }
}
