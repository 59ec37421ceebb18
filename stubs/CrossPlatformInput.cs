// Stand-in for the engine's sample CrossPlatformInput helper (not the helper): in the global
// namespace, as the scripts in src/ call it, and answering from UnityEngine.Input.
public static class CrossPlatformInput
{
	public static bool GetButton(string name) => UnityEngine.Input.GetButton(name);
}
