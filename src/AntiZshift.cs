/*
 * Each frame, measures the signed turn between the directions Dive_Camera and EMU face, and logs
 * it in degrees. Both objects are found by name once, in Start.
 */
using UnityEngine;

public class AntiZshift : MonoBehaviour {

	GameObject Dive_Camera;
	GameObject Astronaut;
	GameObject RotateAnchor;
	
	float CamAngle;
	float AstronautAngle;
	float DifferenceAngle;
	
	// Use this for initialization
	void Start () {
		Dive_Camera = GameObject.Find("Dive_Camera");
		Astronaut = GameObject.Find("EMU");
		RotateAnchor=GameObject.Find("RotateAnchor");
	}
	
	// Update is called once per frame
	void Update () {
		
		CamAngle=Dive_Camera.transform.eulerAngles.y;
		AstronautAngle=Astronaut.transform.eulerAngles.y;
		
		// For level forward vectors, the cross product's y is the sine of the turn about the
		// vertical axis, so Asin gives -90 to 90 degrees.
		DifferenceAngle=Mathf.Asin(Vector3.Cross(Dive_Camera.transform.forward, Astronaut.transform.forward).y)*(180/Mathf.PI);
		
		Debug.Log(DifferenceAngle);
	}
}
