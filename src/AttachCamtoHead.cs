using UnityEngine;

public class AttachCamtoHead : MonoBehaviour
{
	public GameObject camera;
	public Transform head;
	
	// Use this for initialization
	void Start()
	{
	}

    // Update is called once per frame
	void Update()
	{
		// Reparents the camera every frame and turns it about world up by about 1 degree per
		// second.
		Transform camtransform1 = camera.transform;
		camtransform1.parent = head.transform;
		camtransform1.transform.Rotate(Vector3.up * Time.deltaTime, Space.World);
	}
}
