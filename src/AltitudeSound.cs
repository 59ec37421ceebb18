/*
 * Plays WindSound on this object's audio source and, every frame, sets its volume from the
 * Player's height: faint below AltitudeStart, rising linearly to full at AltitudeMax.
 */
using UnityEngine;

public class AltitudeSound : MonoBehaviour
{
	public AudioClip WindSound;
	public GameObject Player;
	
	public float AltitudeStart = 5;
	public float AltitudeMax = 10;
	
	// Use this for initialization
	void Start ()
	{
		audio.clip = WindSound;
		audio.volume = 0.01f;
		audio.Play ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		float PlayerAltitude = Player.transform.position.y;
		ChangeVolume(PlayerAltitude);
	}
	
	void ChangeVolume(float PlayerAltitude)
	{
		if(PlayerAltitude>AltitudeStart & PlayerAltitude<AltitudeMax)
		{
			// With defaults 5 and 10, height 7.5 gives (7.5 - 5) / 5 = 0.5. Heights exactly 5 or
			// 10 match no branch and keep the previous volume.
			float volume = (PlayerAltitude - AltitudeStart) / (AltitudeMax - AltitudeStart);
			audio.volume = volume;
		} else if (PlayerAltitude>AltitudeMax)
		{
			audio.volume = 1f;
		} else if (PlayerAltitude<AltitudeStart)
		{
			audio.volume = 0.01f;
		}
	}
}
