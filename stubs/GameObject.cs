// Stand-in for the Unity engine (not the engine): GameObject, Component, MonoBehaviour and
// Transform, with only the members that the scripts in src/ call, and the scene list that the
// example uses to play the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class GameObject
	{
		/// <summary>Host side: every object of the loaded scene, in the order they were made.</summary>
		public static readonly List<GameObject> sceneObjects = new List<GameObject>();

		readonly List<Component> components = new List<Component>();
		public string name;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			sceneObjects.Add(this);
		}

		public Renderer renderer => GetComponent<Renderer>();

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public Component AddComponent(string className) =>
			Add((Component)Activator.CreateInstance(typeof(Component).Assembly.GetType("UnityEngine." + className, true)));

		public T AddComponent<T>() where T : Component, new() => Add(new T());

		T Add<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>By name, or by a "Parent/Child" path whose last names are the object's and its parents'.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return sceneObjects.FirstOrDefault(o => o.Matches(path, path.Length - 1));
		}

		bool Matches(string[] path, int last) =>
			name == path[last] && (last == 0 || (transform.parentTransform != null && transform.parentTransform.gameObject.Matches(path, last - 1)));
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public Renderer renderer => gameObject.renderer;
		public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
	}

	public class MonoBehaviour : Component
	{
	}

	/// <summary>A pose kept relative to the parent: a child moves and turns with it.</summary>
	public class Transform : Component
	{
		internal Transform parentTransform;
		N.Vector3 localPosition;
		N.Quaternion localRotation = N.Quaternion.Identity;

		N.Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : N.Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.TransformDirection(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformDirection(value - parentTransform.position); }
		}

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent
		{
			set
			{
				Vector3 worldPosition = position;
				N.Quaternion worldRotation = rotation;
				parentTransform = value;
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		/// <summary>Degrees in 0..360, read back in the order z, x, y in which they are applied.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 right = TransformDirection(Vector3.right), up = TransformDirection(Vector3.up), ahead = forward;
				return new Vector3(Degrees(MathF.Asin(Math.Clamp(-ahead.y, -1, 1))), Degrees(MathF.Atan2(ahead.x, ahead.z)), Degrees(MathF.Atan2(right.y, up.y)));
			}
		}

		static float Degrees(float radians) => ((radians * 180 / Mathf.PI) % 360 + 360) % 360;

		public Vector3 forward => TransformDirection(Vector3.forward);

		public Vector3 TransformDirection(Vector3 direction) => N.Vector3.Transform(direction, rotation);

		public Vector3 InverseTransformDirection(Vector3 direction) => N.Vector3.Transform(direction, N.Quaternion.Inverse(rotation));

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Turn(N.Quaternion.CreateFromYawPitchRoll(yAngle * Mathf.PI / 180, xAngle * Mathf.PI / 180, zAngle * Mathf.PI / 180), relativeTo);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo) => Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z, relativeTo);

		internal void Turn(N.Quaternion turn, Space relativeTo) =>
			rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
	}
}
