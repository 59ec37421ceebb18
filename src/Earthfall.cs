/*
 * Fades in a full-screen GUITexture and plays looping atmosphere and alarm sounds as the
 * astronaut's distance from the planet falls through the band between StartAltitude and
 * DeadAltitude. Below that band it loads the "YOUDIED" level. Awake creates the two audio sources
 * so they exist before Update runs, Start caches the scene objects, and Update recomputes the zone
 * and sound flags every frame.
 */
using UnityEngine;

public class Earthfall : MonoBehaviour
{
	GameObject Astronaut;
	GameObject Planet;
	
	public AudioClip AlarmSound;
	private AudioSource AlarmSoundWrapper;
	
	public AudioClip AtmosphereSound;
	private AudioSource AtmosphereSoundWrapper;
	
	bool alarmzone;
	bool atmospherezone;
	bool alarmsoundisplaying;
	bool atmospheresoundisplaying;
	public float StartAltitude = 21350;
	public float EndAltitude = 21000;
	public float DeadAltitude = 21000;
	TextMesh AlertHUD;
	
	// Use this for initialization
	void Awake()
	{
		// The inset is the full screen in size, offset left by a quarter of the width and down by
		// half the height.
		guiTexture.pixelInset = new Rect(-Screen.width / 4, -Screen.height / 2, Screen.width, Screen.height);
		
		// Two extra AudioSources let the alarm and atmosphere loops play at the same time, each
		// with its own pitch and volume.
		AlarmSoundWrapper = gameObject.AddComponent( "AudioSource" ) as AudioSource;
		AlarmSoundWrapper.clip = AlarmSound;
		AlarmSoundWrapper.loop = true;
		
		AtmosphereSoundWrapper = gameObject.AddComponent( "AudioSource" ) as AudioSource;
		AtmosphereSoundWrapper.clip = AtmosphereSound;
		AtmosphereSoundWrapper.loop = true;
	}
	
	void Start()
	{
		Astronaut = GameObject.Find("AstronautController");
		Planet = GameObject.Find("Planet");
		AlertHUD = GameObject.Find("AlertHUD").GetComponent<TextMesh>();

	}
	
	
	
	// Update is called once per frame
	void Update()
	{
		Color newcolor = guiTexture.color;
		
		float currentDistance = Vector3.Distance(Astronaut.transform.position, Planet.transform.position);
		
		// This is 0 at 21350 and 1 at 21000, so alpha, pitch and volume rise across the live band.
		float newalpha = 1f - (currentDistance - EndAltitude) / (StartAltitude - EndAltitude);
		
		float AlarmAltitude = StartAltitude - ((StartAltitude - DeadAltitude) / 4);
		
		// At exactly StartAltitude or DeadAltitude none of these branches runs, so the previous
		// state is kept. Inside the band, a distance of 21175 gives an alpha, pitch and volume of
		// 0.5.
		if (currentDistance < StartAltitude && currentDistance > DeadAltitude)
		{
			guiTexture.enabled = true;
			newcolor.a = newalpha;
			guiTexture.color = newcolor;
			AtmosphereSoundWrapper.pitch = newalpha;
			AtmosphereSoundWrapper.volume = newalpha;
			atmospherezone = true;
		}
		
		else if (currentDistance < DeadAltitude)
		{
			Application.LoadLevel("YOUDIED");
		}
		
		else if (currentDistance > StartAltitude)
		{
			guiTexture.enabled = false;
			AlertHUD.text = "";
			alarmzone = false;
			atmospherezone = false;
		}
		
		// alarmzone is only cleared above StartAltitude, so the alarm keeps sounding between
		// 21262.5 and 21350 once triggered.
		if (currentDistance < AlarmAltitude)
		{
			AlertHUD.text = "DANGER" + "\n" + "ENTERING ATMOSPHERE";
			alarmzone = true;
			AlarmSoundWrapper.pitch = 1f;
			AlarmSoundWrapper.volume = 1f;
		}
		
		// Play runs once when the flag turns on and Stop runs every frame it is off, so the loop
		// is not restarted while it plays.
		if (alarmzone == true)
		{
			if (!alarmsoundisplaying)
			{
				AlarmSoundWrapper.Play();
				alarmsoundisplaying = true;
			}
		}
		else
		{
			AlarmSoundWrapper.Stop();
			alarmsoundisplaying = false;
		}
		
		if (atmospherezone == true)
		{
			if (!atmospheresoundisplaying)
			{
				AtmosphereSoundWrapper.Play();
				atmospheresoundisplaying = true;
			}
		}
		else
		{
			AtmosphereSoundWrapper.Stop();
			atmospheresoundisplaying = false;
		}
	}
}
