using UnityEngine;

/// <summary>
/// Opens and closes the main menu with Cancel (Escape). AstronautController reads the flag and
/// stops the free-flight controls while the menu is open.
/// </summary>
public class MainMenu : MonoBehaviour
{
	public static bool MenuActivated;
	
	// Update is called once per frame
	void Update()
	{
		if (Input.GetButtonDown("Cancel"))
		{
			MenuActivated = !MenuActivated;
		}
	}
}
