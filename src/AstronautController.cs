/*
 * Flies the astronaut by applying forces and torques to this object's rigidbody on each physics
 * step, and writes five HUD text meshes from the resulting motion. Start caches the object named
 * "AstronautController", the planet, the ISS and the HUD meshes. FixedUpdate then reads input,
 * takes local axes from that cached transform, and applies twist or brake. After that it applies
 * stick torque and force and drives the looping propeller sound. The static MainMenu.MenuActivated
 * flag gates all control and sound, and stops the sound while set. The HUD updates either way.
 */
using UnityEngine;

/// <summary>
/// Physics controller that drives the rigidbody through forces and torques, and rewrites the HUD
/// text every physics step.
/// </summary>
public class AstronautController : MonoBehaviour
{
	public AudioClip ProppellerSound;
	public AudioClip BrakeSound;
	bool soundisplaying;
	bool brakesoundisplaying;
	/// <summary>
	/// The brake zeroes linear speeds within ±0.5 on an axis. A value of exactly 0.5 matches none
	/// of the three branches and is left unchanged.
	/// </summary>
	float BrakeDeadZone = 0.5f;
	
	GameObject Planet;
	GameObject MyISS;
	TextMesh RotationHUD;
	TextMesh VelocityHUD;
	TextMesh fluidsHUD;
	TextMesh timeHUD;
	TextMesh MissionHUD;
	
	float addv;
	float addh;
	float addrv;
	float addrh;
	float v;
	float h;
	float rh;
	float rv;
	float rt;
	public double timer;
	public bool onoff;
	
	Vector3 Moveforward;
	Vector3 Moveleft;
	Vector3 RotateX;
	Vector3 RotateY;
	Vector3 RotateZ;
	GameObject Astronaut;
	Transform AstronautTransform;
	public float Force = 20f;
	public float RotationForce = 20f;
	/// <summary>
	/// Twist torque magnitude, applied along the local Z axis while exactly one twist button is
	/// held.
	/// </summary>
	float twistcoef = 0.7f;
	
	// Use this for initialization
	void Start()
	{
		Astronaut = GameObject.Find("AstronautController");
		AstronautTransform = Astronaut.transform;
		
		audio.clip = ProppellerSound;
		
		Planet = GameObject.Find("Planet");
		MyISS = GameObject.Find("MyISS");
		RotationHUD = GameObject.Find("RotationHUD").GetComponent<TextMesh>();
		VelocityHUD = GameObject.Find("VelocityHUD").GetComponent<TextMesh>();
		fluidsHUD = GameObject.Find("fluidsHUD").GetComponent<TextMesh>();
		timeHUD = GameObject.Find("timeHUD").GetComponent<TextMesh>();
		MissionHUD = GameObject.Find("MissionHUD").GetComponent<TextMesh>();
	}

    // FixedUpdate is called once per physics step, so forces don't scale with the frame rate
	void FixedUpdate()
	{
		// The "right" axes feed translation (addv, addh) and the plain axes feed rotation (addrv,
		// addrh) in the move section below.
		addv = Input.GetAxis("Verticalright");
		addh = Input.GetAxis("Horizontalright");
		addrv = Input.GetAxis("Vertical");
		addrh = Input.GetAxis("Horizontal");
		
		bool twistright = CrossPlatformInput.GetButton("Topright");
		bool twistleft = CrossPlatformInput.GetButton("Topleft");
		bool brake = CrossPlatformInput.GetButton("Fire1");
		
		// Copied into locals so the brake can step each component toward zero and then apply the
		// result as a whole vector.
		float velocityX = rigidbody.velocity.x;
		float velocityY = rigidbody.velocity.y;
		float velocityZ = rigidbody.velocity.z;
		
		float angularVelocityX = rigidbody.angularVelocity.x;
		float angularVelocityY = rigidbody.angularVelocity.y;
		float angularVelocityZ = rigidbody.angularVelocity.z;
		
		// Directions come from the cached "AstronautController" transform, while forces go to this
		// object's rigidbody. Moveforward is that body's local back (-Z), and Moveleft is its
		// local right, the same vector as RotateX.
		RotateX = AstronautTransform.TransformDirection(Vector3.right);
		RotateY = AstronautTransform.TransformDirection(Vector3.up);
		RotateZ = AstronautTransform.TransformDirection(Vector3.forward);
		Moveforward = AstronautTransform.TransformDirection(Vector3.back);
		Moveleft = AstronautTransform.TransformDirection(Vector3.right);


		//main menu

		if (!MainMenu.MenuActivated)
		{
			if (!brake)
			{
				// twist
			
				if (twistright && !twistleft)
				{
				
					// Right twist gives negative torque about local Z and left twist positive.
					// Holding both buttons, or neither, adds no twist torque.
					rt=-twistcoef;
					rigidbody.AddTorque(RotateZ * rt);
					
				}
			
				if (!twistright && twistleft)
				{
				
					rt= twistcoef;
					rigidbody.AddTorque(RotateZ*rt);
					
				}
			}
	
			else if (brake)
			{
			
					//breaking
			
					rt = 0;
			
					// The torque is the step toward zero, so it always opposes the spin, and a spin
					// inside the dead zone is taken out. For example, angular x = 1 gives a torque of -3.
					float angularBreakForce = 3;
					float AngularDeadzone = 0.05f;
			
					if (angularVelocityX > AngularDeadzone)
					{
				
						angularVelocityX -= angularBreakForce;
				
					}
			
					else if (angularVelocityX < -AngularDeadzone)
					{
				
						angularVelocityX += angularBreakForce;
				
					}
			
					else if (angularVelocityX < AngularDeadzone && angularVelocityX > -AngularDeadzone)
					{

						angularVelocityX = 0;
				
					}
			
					if (angularVelocityY > AngularDeadzone)
					{
				
						angularVelocityY -= angularBreakForce;
					}
			
					else if (angularVelocityY < -AngularDeadzone)
					{
				
						angularVelocityY += angularBreakForce;
				
					}
			
					else if (angularVelocityY < AngularDeadzone && angularVelocityY > -AngularDeadzone)
					{
				
						angularVelocityY = 0;
				
					}
			
					if (angularVelocityZ > AngularDeadzone)
					{
				
						angularVelocityZ -= angularBreakForce;
				
					}
			
					else if (angularVelocityZ < -AngularDeadzone)
					{
				
						angularVelocityZ += angularBreakForce;
				
					}
			
					else if (angularVelocityZ < AngularDeadzone && angularVelocityZ > -AngularDeadzone)
					{
				
						angularVelocityZ = 0;
				
					}
			
					// Each torque component is the difference between the stepped and current
					// world angular velocity on that axis. It is added with the default force
					// mode, so the resulting change in spin also depends on the body's inertia.
					rigidbody.AddTorque(angularVelocityX - rigidbody.angularVelocity.x, angularVelocityY - rigidbody.angularVelocity.y, angularVelocityZ - rigidbody.angularVelocity.z);
			
					// Linear velocity is assigned directly, losing 0.2 per axis per step. For
					// example, 2.3 becomes 2.1.
					float VelocityBreakForce = 0.2f;
			
					if (velocityX > BrakeDeadZone)
					{
				
						velocityX -= VelocityBreakForce;
				
					}
			
					else if (velocityX < -BrakeDeadZone)
					{
				
						velocityX += VelocityBreakForce;
				
					}
			
					else if (velocityX < BrakeDeadZone && velocityX > -BrakeDeadZone)
					{
				
						velocityX = 0;
				
					}
			
					if (velocityY > BrakeDeadZone)
					{
				
						velocityY -= VelocityBreakForce;
				
					}
			
					else if (velocityY < -BrakeDeadZone)
					{
				
						velocityY += VelocityBreakForce;
				
					}
			
					else if (velocityY < BrakeDeadZone && velocityY > -BrakeDeadZone)
					{
				
						velocityY = 0;
				
					}
			
					if (velocityZ > BrakeDeadZone)
					{
				
						velocityZ -= VelocityBreakForce;
				
					}
			
					else if (velocityZ < -BrakeDeadZone)
					{
				
						velocityZ += VelocityBreakForce;
				
					}
			
					else if (velocityZ < BrakeDeadZone && velocityZ > -BrakeDeadZone)
					{
				
						velocityZ = 0;
				
					}
			
					// All three axes are world axes, so braking slows motion along world X, Y and
					// Z rather than the body's own axes.
					rigidbody.velocity = new Vector3(velocityX, velocityY, velocityZ);
			}
		}
		
		//move
		
		if (!MainMenu.MenuActivated)
		{
			// This section runs whether or not the brake is held, so stick torque and force still
			// apply while braking. With RotationForce at 20, a full Vertical axis adds a torque of
			// 20 about local X.
			rigidbody.AddTorque(RotateX * addrv * RotationForce);
			rigidbody.AddTorque(RotateY * addrh * RotationForce);
		
			rigidbody.AddForce(Moveforward * addv * Force);
			rigidbody.AddForce(Moveleft * addh * Force);
		}
		
		//sound
		
		if (!MainMenu.MenuActivated)
		{
			if (addv != 0 || addh != 0 || addrh != 0 || addrv != 0 || twistright || twistleft || brake)
			{
				if (!soundisplaying)
				{
					// The flag keeps Play from restarting the looping clip on every step while
					// input continues.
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
		
		if (MainMenu.MenuActivated)
		{
			audio.Stop();
			soundisplaying = false;
		}
		
		//HUD
		
		Vector3 localAngularVelocity = transform.InverseTransformDirection(rigidbody.angularVelocity);
		// Angular velocity is converted to this object's local axes, and each component is then
		// multiplied by 50 and rounded to one decimal. A local rate of 0.1234 gives 61.7 tenths,
		// shown as 6.2.
		float angularVelocityXHUD = localAngularVelocity.x;
		float angularVelocityYHUD = localAngularVelocity.y;
		float angularVelocityZHUD = localAngularVelocity.z;
		
		float rotationXHUD = Mathf.Round((angularVelocityXHUD * 50) * 10) / 10;
		float rotationYHUD = Mathf.Round((angularVelocityYHUD * 50) * 10) / 10;
		float rotationZHUD = Mathf.Round((angularVelocityZHUD * 50) * 10) / 10;
		
		// The GLOBAL figure is a signed sum, so spins in opposite directions offset each other: X
		// 6.2 and Y -6.2 show 0.
		float globalRotationHUD = rotationXHUD + rotationYHUD + rotationZHUD;
		
		RotationHUD.text = "ROTATION" + " Left Joystick" + "\n" + "GLOBAL: " + globalRotationHUD + " deg/s" + "\n" + "X: " + rotationXHUD + " deg/s" + "\n" + "Y: " + rotationYHUD + " deg/s" + "\n" + "Z: " + rotationZHUD + " deg/s" + "\n" + "\n" + "BRAKE: HOLD B BUTTON";
		
		// A fixed display value, as are the oxygen and propellant figures below.
		float earthrelativeVelocity = 28000;
		// Planet distance is divided by 100 and then offset by 95, so a distance of 21350 shows
		// 308.5 km.
		float altitudeHUD = Vector3.Distance(Planet.transform.position, transform.position) / 100 + 95;
		float issDistance = Vector3.Distance(MyISS.transform.position, transform.position);
		
		// Half the ISS distance, rounded to a whole number: a distance of 40 shows 20 m.
		float issDistanceHUD = Mathf.Round(issDistance / 2);
		
		VelocityHUD.text = "VELOCITY" + " Right Joystick" + "\n" + "Earth relative: " + earthrelativeVelocity + " km/h" + "\n" + "Altitude: " + altitudeHUD + " km" + "\n" + "Distance from ISS: " + issDistanceHUD + " m" + "\n" + "\n" + "BRAKE: HOLD B BUTTON";
		
		float OxygenHUD = 99;
		float PropellerGazHUD = 99;
		
		fluidsHUD.text = "OXYGEN: " + OxygenHUD + " %"
+ "\n" + "PROPELLER GAZ: " + PropellerGazHUD + " %"
+ "\n" + "(UNLIMITED IN FREE FLIGHT MODE)";
		
		
		
		
		// Time.time counts seconds since the game started, here rounded to whole seconds.
		float flightTimeHUD = Mathf.Round(Time.time);
		
		timeHUD.text = "FLIGHT TIME: " + flightTimeHUD + " secs";
		
		MissionHUD.text = "NO MISSIONS FOR THE MOMENT" + "\n" + "ENJOY FREE FLIGHT MODE !";
		
		// Blinks the mission text every 0.4 s. The timer starts at 0, so the first step toggles.
		if(Time.time>timer)
        {
         timer = Time.time + 0.4;
         onoff = !onoff;
         MissionHUD.renderer.enabled = onoff;
        }
	}
}
