// Stand-in for Unity 4's math types (UnityEngine): only the members the game's scripts call, with real math,
// so that an animal really turns and walks to its target. Unity cannot run here; this is not Unity's code.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		/// <summary>
		/// Cross is private in this stub, while Unity's Vector3.Cross is public, so the game's
		/// scripts cannot call it here.
		/// </summary>
		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		internal static Vector3 Rotate(Quaternion q, Vector3 v) {
			var u = new Vector3(q.x, q.y, q.z);
			var t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.Rotate(q, v);

		// The rotation whose forward (0,0,1) points along forward, with up (0,1,0): yaw about y, then pitch about x.
		public static Quaternion LookRotation(Vector3 forward) {
			if (forward.magnitude == 0) return identity;
			float yaw = MathF.Atan2(forward.x, forward.z) / 2;
			float pitch = -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
			float sy = MathF.Sin(yaw), cy = MathF.Cos(yaw), sp = MathF.Sin(pitch), cp = MathF.Cos(pitch);
			return new Quaternion(cy * sp, sy * cp, -sy * sp, cy * cp);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f) {
				float angle = MathF.Acos(dot), sin = MathF.Sin(angle);
				wa = MathF.Sin(wa * angle) / sin;
				wb = MathF.Sin(wb * angle) / sin;
			}
			var q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Matrix4x4 {
		Vector3 column0, column1, column2, column3;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 {
			column0 = q * new Vector3(s.x, 0, 0), column1 = q * new Vector3(0, s.y, 0), column2 = q * new Vector3(0, 0, s.z), column3 = pos
		};
		/// <summary>
		/// MultiplyPoint is internal here and only affine, whereas Unity's public one divides by
		/// the fourth row. For a TRS matrix that row gives 1, so GUI.matrix maps points as Unity
		/// would.
		/// </summary>
		internal Vector3 MultiplyPoint(Vector3 p) => column0 * p.x + column1 * p.y + column2 * p.z + column3;
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
	}
}
