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
		Transform camTransform = camera.transform;
		camTransform.parent = head;
		camTransform.Rotate(Vector3.up * Time.deltaTime, Space.World);
	}
}
