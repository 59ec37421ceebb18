// Stand-in for the Unity engine (not the engine): the components that the scripts in src/ use,
// with only the members they call, and the few that the example reads to show the player's view.
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>A body of 1 kg with no drag or gravity. Forces and torques add up until the next physics step.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		Vector3 force;
		Vector3 torque;

		public void AddForce(Vector3 force) => this.force = this.force + force;

		public void AddTorque(Vector3 torque) => this.torque = this.torque + torque;

		public void AddTorque(float x, float y, float z) => AddTorque(new Vector3(x, y, z));

		/// <summary>
		/// Host side, one physics step: applies the forces and torques added since the last step, then moves the body by
		/// its velocity and turns it by its angular velocity (radians a second).
		/// </summary>
		public void Move(float deltaTime)
		{
			velocity = velocity + force * deltaTime;
			angularVelocity = angularVelocity + torque * deltaTime;
			force = torque = new Vector3();
			transform.position = transform.position + velocity * deltaTime;
			N.Vector3 spin = angularVelocity;
			if (spin != N.Vector3.Zero)
			{
				transform.Turn(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(spin), spin.Length() * deltaTime), Space.World);
			}
		}
	}

	/// <summary>Plays nothing: it keeps what the player would hear.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	/// <summary>A blank placeholder with a name.</summary>
	public class AudioClip
	{
		public string name;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class GUITexture : Component
	{
		public bool enabled = true;
		public Color color;
		public Rect pixelInset;
	}

	public class Camera : Component
	{
		/// <summary>The first camera of the scene.</summary>
		public static Camera main => GameObject.sceneObjects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}
}
