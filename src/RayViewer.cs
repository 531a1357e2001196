using UnityEngine;

public class RayViewer : MonoBehaviour {
	public Camera Tps;
	public float weaponrange = 50f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Viewport z is distance from the camera, so the ray starts at it.
		var middleOfTheScreen = Tps.ViewportToWorldPoint (new Vector3 (.5f, .5f, 0));
		// Ray length equals weaponrange, since forward is a unit vector.
		Debug.DrawRay (middleOfTheScreen, Tps.transform.forward * weaponrange, Color.green);
	}
}
