/*
 * Flies this object by building up per-frame rotation rates from stick axes and two twist buttons
 * and applying them to its transform every frame. Propeller meshes and a looping sound follow the
 * input. Start must run first: it caches the camera and the sixteen propeller objects found under
 * "Propellers", then hides all of them. Each Update reads the input, adds to the rates and
 * rotates. It then lets the brake button step every rate toward zero. Finally it switches
 * propeller renderers on by input direction, and off only when the matching inputs go idle, and
 * starts or stops the sound.
 */
using UnityEngine;

public class AstroControllerIntro : MonoBehaviour
{
	public AudioClip ProppellerSound;
	public AudioClip BrakeSound;
	bool soundisplaying;
	bool brakesoundisplaying;
	/// <summary>
	/// Scales stick input into a rate change. With CoefMultiplier at 3, a full stick adds 0.3 per
	/// frame, and the brake steps by BrakeForce times the same multiplier.
	/// </summary>
	public float AccelerationCoefficient = 0.1f;
	float CoefMultiplier = 3f;
	float CoefTwist = 6f;
	public float BrakeForce = 0.1f;
	/// <summary>
	/// Rotation rates in degrees per frame, applied without Time.deltaTime. Both start at 0.03, so
	/// the object already turns slowly before any input.
	/// </summary>
	float verticalrotation = 0.03f;
	float horizontalrotation = 0.03f;
	/// <summary>
	/// Twist rate in degrees per frame. Unlike the other rates it grows by twistcoef times
	/// Time.deltaTime, so holding a twist button for one second adds about 0.5.
	/// </summary>
	float twistrotation;
	float twistcoef = 0.5f;
	/// <summary>
	/// Running totals of the right stick axes, which the brake drains in the same way as the
	/// rotation rates.
	/// </summary>
	float verticaltranslation;
	float horizontaltranslation;
	
	private Transform cam;                  // A reference to the main camera in the scenes transform
	private Vector3 camForward;             // The current forward direction of the camera
	private Vector3 move;
	
	GameObject frontlowright;
	GameObject frontlowleft;
	GameObject fronthighright;
	GameObject fronthighleft;
	GameObject highright;
	GameObject highleft;
	GameObject lowleft;
	GameObject lowright;
	GameObject sidelowright;
	GameObject sidelowleft;
	GameObject sidetopright;
	GameObject sidetopleft;
	GameObject twistsidelowright;
	GameObject twistsidelowleft;
	GameObject twistsidetopright;
	GameObject twistsidetopleft;
	
	// Use this for initialization
	void Start()
	{
		// get the transform of the main camera
		if (Camera.main != null) 
		{
			cam = Camera.main.transform;
		} 
		else 
		{
			Debug.LogWarning(
				"No main camera found. Character needs a Camera tagged \"MainCamera\", for camera-relative controls.");
		}
		
		audio.clip = ProppellerSound;
		
		// Each path is looked up once here and cached, so Update does no searching. These objects
		// must exist under "Propellers" when the scene starts, because a failed Find leaves its
		// field null for the renderer calls below.
		frontlowright = GameObject.Find("Propellers/frontlowright");
		frontlowleft = GameObject.Find("Propellers/frontlowleft");
		fronthighleft = GameObject.Find("Propellers/fronthighleft");
		fronthighright = GameObject.Find("Propellers/fronthighright");
		highright = GameObject.Find("Propellers/highright");
		highleft = GameObject.Find("Propellers/highleft");
		lowleft = GameObject.Find("Propellers/lowleft");
		lowright = GameObject.Find("Propellers/lowright");
		sidetopleft = GameObject.Find("Propellers/sidetopleft");
		sidetopright = GameObject.Find("Propellers/sidetopright");
		sidelowleft = GameObject.Find("Propellers/sidelowleft");
		sidelowright = GameObject.Find("Propellers/sidelowright");
		twistsidetopleft = GameObject.Find("Propellers/twistsidetopleft");
		twistsidetopright = GameObject.Find("Propellers/twistsidetopright");
		twistsidelowleft = GameObject.Find("Propellers/twistsidelowleft");
		twistsidelowright = GameObject.Find("Propellers/twistsidelowright");
		
		// Every propeller starts hidden. Update shows a set only in response to input.
		frontlowright.renderer.enabled = false;
		frontlowleft.renderer.enabled = false;
		fronthighleft.renderer.enabled = false;
		fronthighright.renderer.enabled = false;
		highright.renderer.enabled = false;
		highleft.renderer.enabled = false;
		lowleft.renderer.enabled = false;
		lowright.renderer.enabled = false;
		sidelowleft.renderer.enabled = false;
		sidelowright.renderer.enabled = false;
		sidetopleft.renderer.enabled = false;
		sidetopright.renderer.enabled = false;
		twistsidelowleft.renderer.enabled = false;
		twistsidelowright.renderer.enabled = false;
		twistsidetopleft.renderer.enabled = false;
		twistsidetopright.renderer.enabled = false;
	}

    // Update is called once per frame
	void Update()
	{
		// Flattens the camera's forward direction onto the horizontal plane by zeroing y, then
		// normalizes it. A camera looking along (0, 0.6, 0.8) gives (0, 0, 1).
		camForward = Vector3.Scale(cam.forward, new Vector3(1, 0, 1)).normalized;
		
		float addv = Input.GetAxis("Vertical") * AccelerationCoefficient * CoefMultiplier;
		float addh = Input.GetAxis("Horizontal") * AccelerationCoefficient * CoefMultiplier;
		
		// Rates accumulate rather than being set, so the object keeps turning after the stick is
		// released. Holding Vertical at 1 for 10 frames takes verticalrotation from 0.03 to 3.03.
		verticalrotation += addv;
		horizontalrotation += addh;
		
		// Rotation is applied before the brake below runs, so a brake press first changes the turn
		// on the next frame.
		transform.Rotate(verticalrotation, 0, 0 , Space.Self);
		transform.Rotate(0, horizontalrotation, 0 , Space.Self);
		
		float addrv = Input.GetAxis("Verticalright") * AccelerationCoefficient * CoefMultiplier;
		float addrh = Input.GetAxis("Horizontalright") * AccelerationCoefficient * CoefMultiplier;
		
		horizontaltranslation +=addrh;
		verticaltranslation +=addrv;
		
		// Holding both twist buttons cancels them: neither the twist rate nor the twist propeller
		// renderers change.
		bool twistright = CrossPlatformInput.GetButton("Topright");
		bool twistleft = CrossPlatformInput.GetButton("Topleft");
		
		if (twistright && !twistleft)
		{
			twistrotation += twistcoef * Time.deltaTime;
		}
		if (!twistright && twistleft)
		{
			twistrotation += -twistcoef * Time.deltaTime;
		}
		
		transform.Rotate(0, 0, twistrotation, Space.Self);
		
		bool brake = CrossPlatformInput.GetButton("Fire1");
		
		// Each rate moves toward zero by a step of 0.3 per frame and stops there. A rate of 0.1
		// becomes 0.
		if (brake)
		{
			if (verticalrotation > 0f)
			{
				verticalrotation -= Mathf.Min(verticalrotation, BrakeForce * CoefMultiplier);
			}
			else if (verticalrotation < 0f)
			{
				verticalrotation += Mathf.Min(-verticalrotation, BrakeForce * CoefMultiplier);
			}
			
			if (horizontalrotation > 0f)
			{
				horizontalrotation -= Mathf.Min(horizontalrotation, BrakeForce * CoefMultiplier);
			}
			else if (horizontalrotation < 0f)
			{
				horizontalrotation += Mathf.Min(-horizontalrotation, BrakeForce * CoefMultiplier);
			}
			
			if (horizontaltranslation > 0f)
			{
				horizontaltranslation -= Mathf.Min(horizontaltranslation, BrakeForce * CoefMultiplier);
			}
			else if (horizontaltranslation < 0f)
			{
				horizontaltranslation += Mathf.Min(-horizontaltranslation, BrakeForce * CoefMultiplier);
			}
			
			if (verticaltranslation > 0f)
			{
				verticaltranslation -= Mathf.Min(verticaltranslation, BrakeForce * CoefMultiplier);
			}
			else if (verticaltranslation < 0f)
			{
				verticaltranslation += Mathf.Min(-verticaltranslation, BrakeForce * CoefMultiplier);
			}
			
			if (twistrotation > 0f)
			{
				// The twist rate uses CoefTwist, so it drops by 0.6 per frame. A rate of about
				// 1.0, built by holding a twist button for 2 s, is gone in two frames.
				twistrotation -= Mathf.Min(twistrotation, BrakeForce * CoefTwist);
			}
			else if (twistrotation < 0f)
			{
				twistrotation += Mathf.Min(-twistrotation, BrakeForce * CoefTwist);
			}
		}

		
		// rotate right
		
		if (addh > 0f)
		{
			// These blocks only ever switch renderers on. A set stays lit until the off block
			// below sees addh, addv and addrv all at zero, so lights from earlier input stay on
			// while any of those axes is nonzero.
			frontlowright.renderer.enabled = true;
			fronthighright.renderer.enabled = true;
			highleft.renderer.enabled = true;
			lowleft.renderer.enabled = true;
		}
		
		// rotate left
		
		if (addh < 0f)
		{
			frontlowleft.renderer.enabled = true;
			fronthighleft.renderer.enabled = true;
			highright.renderer.enabled = true;
			lowright.renderer.enabled = true;
		}
		
		//off
		
		if (addh==0 && addv==0 && addrv==0)
		{
			// addrh is not checked here because the side propellers have their own off block
			// below.
			frontlowleft.renderer.enabled = false;
			fronthighleft.renderer.enabled = false;
			frontlowright.renderer.enabled = false;
			fronthighright.renderer.enabled = false;
			lowleft.renderer.enabled = false;
			highleft.renderer.enabled = false;
			lowright.renderer.enabled = false;
			highright.renderer.enabled = false;
		}
		
		// move forward
		
		if (addv > 0f)
		{
			frontlowleft.renderer.enabled = true;
			frontlowright.renderer.enabled = true;
			highright.renderer.enabled = true;
			highleft.renderer.enabled = true;
		}
		
		// move backward
		
		if (addv < 0f)
		{
			fronthighleft.renderer.enabled = true;
			fronthighright.renderer.enabled = true;
			lowright.renderer.enabled = true;
			lowleft.renderer.enabled = true;
		}
		
		// move up
		
		if (addrv < 0f)
		{
			highleft.renderer.enabled = true;
			highright.renderer.enabled = true;
			lowright.renderer.enabled = true;
			lowleft.renderer.enabled = true;
		}
		
		// move down
		
		if (addrv > 0f)
		{
			fronthighleft.renderer.enabled = true;
			fronthighright.renderer.enabled = true;
			frontlowright.renderer.enabled = true;
			frontlowleft.renderer.enabled = true;
		}
		
		// right
		
		if (addrh > 0f)
		{
			sidelowleft.renderer.enabled = true;
			sidetopleft.renderer.enabled = true;
		}
		
		// left
		
		if (addrh < 0f)
		{
			sidelowright.renderer.enabled = true;
			sidetopright.renderer.enabled = true;
		}
		
		//off
		
		if (addrh == 0)
		{
			// Side propellers respond only to addrh, and all four are hidden on any frame where it
			// is exactly zero.
			sidelowleft.renderer.enabled = false;
			sidelowright.renderer.enabled = false;
			sidetopleft.renderer.enabled = false;
			sidetopright.renderer.enabled = false;
		}
		
		// right
		
		if (twistright && !twistleft)
		{
			twistsidetopright.renderer.enabled = true;
			twistsidelowleft.renderer.enabled = true;
		}
		
		// left
		
		if (!twistright && twistleft)
		{
			twistsidetopleft.renderer.enabled = true;
			twistsidelowright.renderer.enabled = true;
		}
		
		// off
		
		if (!twistright && !twistleft)
		{
			// Runs only with both buttons up, so holding both keeps whatever twist propellers were
			// already lit.
			twistsidetopleft.renderer.enabled = false;
			twistsidetopright.renderer.enabled = false;
			twistsidelowright.renderer.enabled = false;
			twistsidelowleft.renderer.enabled = false;
		}
		
		//sound
		
		if (addh!=0 || addv!=0 || addrv!=0 || addrh != 0 || twistright || twistleft || brake)
		{
			// The flag stops Play from restarting the clip every frame while input is held. The
			// clip loops until a frame with no input and no brake stops it.
			if (!soundisplaying)
			{
				audio.Play();
				audio.loop = true;
				soundisplaying = true;
			}
		}
		else
		{
			audio.Stop();
			soundisplaying = false;
		}
		
	}
}
