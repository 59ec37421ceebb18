// Stand-in for the Unity engine (not the engine): the value types and maths that the scripts in
// src/ call. The vector maths is handed on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);

		/// <summary>
		/// Zero or a very short vector normalizes to NaN components in this stub, because
		/// System.Numerics divides by the length, unlike Unity, which returns the zero vector.
		/// </summary>
		public Vector3 normalized => N.Vector3.Normalize(this);

		public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;

		public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;

		public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;

		public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);

		public static Vector3 Cross(Vector3 lhs, Vector3 rhs) => N.Vector3.Cross(lhs, rhs);

		public static Vector3 Scale(Vector3 a, Vector3 b) => (N.Vector3)a * (N.Vector3)b;

		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);

		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Color
	{
		public float a;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;

		public static float Round(float f) => MathF.Round(f);

		public static float Asin(float f) => MathF.Asin(f);

		public static float Min(float a, float b) => MathF.Min(a, b);
	}
}
