// Stand-in for the Unity engine: math types (vectors, quaternion, matrix, colour, Mathf, Random, Bounds, Ray).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's float math: Mathf helpers, vectors, quaternions, matrices, colours, bounds
	/// and rays, plus a random source with a fixed seed. Quaternion.LookRotation builds a 3x3
	/// rotation matrix and reads it back through the matrix's rotation property.
	/// </summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float pf) { return (float)Math.Sin(pf); }
		public static float Cos(float pf) { return (float)Math.Cos(pf); }
		public static float Tan(float pf) { return (float)Math.Tan(pf); }
		public static float Sqrt(float pf) { return (float)Math.Sqrt(pf); }
		public static float Pow(float pf, float pp) { return (float)Math.Pow(pf, pp); }
		public static float Abs(float pf) { return Math.Abs(pf); }
		public static float Min(float pa, float pb) { return pa < pb ? pa : pb; }
		public static float Max(float pa, float pb) { return pa > pb ? pa : pb; }
		public static int Max(int pa, int pb) { return pa > pb ? pa : pb; }
		public static float Sign(float pf) { return pf >= 0f ? 1f : -1f; }
		public static float Floor(float pf) { return (float)Math.Floor(pf); }
		public static int FloorToInt(float pf) { return (int)Math.Floor(pf); }
		public static int RoundToInt(float pf) { return (int)Math.Round(pf); }
		public static float Clamp(float pv, float pmin, float pmax) { return pv < pmin ? pmin : pv > pmax ? pmax : pv; }
		public static float Clamp01(float pv) { return Clamp(pv, 0f, 1f); }
		public static float Lerp(float pa, float pb, float pt) { return pa + (pb - pa) * Clamp01(pt); }
		public static float MoveTowards(float pcurrent, float ptarget, float pmaxDelta)
		{
			if (Abs(ptarget - pcurrent) <= pmaxDelta) return ptarget;
			return pcurrent + Sign(ptarget - pcurrent) * pmaxDelta;
		}
		public static float Repeat(float pt, float plength) { return Clamp(pt - Floor(pt / plength) * plength, 0f, plength); }
		public static float PingPong(float pt, float plength) { return plength - Abs(Repeat(pt, plength * 2f) - plength); }
	}

	public static class Random
	{
		/// <summary>
		/// The seed is fixed at 1, so every run, and every test after Host.Reset, sees the same
		/// sequence unless another test has already drawn from it. Unity instead seeds its
		/// generator from an arbitrary value at start-up.
		/// </summary>
		static System.Random rng = new System.Random(1);

		public static float value { get { return (float)rng.NextDouble(); } }
		public static float Range(float pmin, float pmax) { return pmin + (pmax - pmin) * value; }
		// Unity: max exclusive; with min > max the result lies in (max, min].
		public static int Range(int pmin, int pmax)
		{
			if (pmin < pmax) return pmin + rng.Next(pmax - pmin);
			if (pmin > pmax) return pmin - rng.Next(pmin - pmax);
			return pmin;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float px, float py) { x = px; y = py; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
		public static Vector2 operator -(Vector2 pa, Vector2 pb) { return new Vector2(pa.x - pb.x, pa.y - pb.y); }
		public static bool operator ==(Vector2 pa, Vector2 pb) { return (pa - pb).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector2 pa, Vector2 pb) { return !(pa == pb); }
		public static implicit operator Vector3(Vector2 pv) { return new Vector3(pv.x, pv.y, 0); }
		public override bool Equals(object pother) { return pother is Vector2 v && x == v.x && y == v.y; }
		public override int GetHashCode() { return HashCode.Combine(x, y); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float px, float py, float pz) { x = px; y = py; z = pz; }

		public float this[int pi]
		{
			// Any index other than 0 or 1 returns z in this stub, so 3 or -1 give z, unlike Unity,
			// which throws IndexOutOfRangeException for an index outside 0 to 2.
			get { return pi == 0 ? x : pi == 1 ? y : z; }
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1E-05f ? this / m : zero; } }

		public static float Dot(Vector3 pa, Vector3 pb) { return pa.x * pb.x + pa.y * pb.y + pa.z * pb.z; }
		public static Vector3 Cross(Vector3 pa, Vector3 pb) { return new Vector3(pa.y * pb.z - pa.z * pb.y, pa.z * pb.x - pa.x * pb.z, pa.x * pb.y - pa.y * pb.x); }
		public static float Distance(Vector3 pa, Vector3 pb) { return (pa - pb).magnitude; }
		public static Vector3 Scale(Vector3 pa, Vector3 pb) { return new Vector3(pa.x * pb.x, pa.y * pb.y, pa.z * pb.z); }
		public static Vector3 Min(Vector3 pa, Vector3 pb) { return new Vector3(Mathf.Min(pa.x, pb.x), Mathf.Min(pa.y, pb.y), Mathf.Min(pa.z, pb.z)); }
		public static Vector3 Max(Vector3 pa, Vector3 pb) { return new Vector3(Mathf.Max(pa.x, pb.x), Mathf.Max(pa.y, pb.y), Mathf.Max(pa.z, pb.z)); }
		public static Vector3 Lerp(Vector3 pa, Vector3 pb, float pt) { return pa + (pb - pa) * Mathf.Clamp01(pt); }
		public static Vector3 MoveTowards(Vector3 pcurrent, Vector3 ptarget, float pmaxDelta)
		{
			Vector3 d = ptarget - pcurrent;
			float m = d.magnitude;
			return m <= pmaxDelta || m == 0f ? ptarget : pcurrent + d / m * pmaxDelta;
		}
		public static Vector3 Project(Vector3 pv, Vector3 pnormal)
		{
			float n = Dot(pnormal, pnormal);
			return n < Mathf.Epsilon ? zero : pnormal * (Dot(pv, pnormal) / n);
		}

		public static Vector3 operator +(Vector3 pa, Vector3 pb) { return new Vector3(pa.x + pb.x, pa.y + pb.y, pa.z + pb.z); }
		public static Vector3 operator -(Vector3 pa, Vector3 pb) { return new Vector3(pa.x - pb.x, pa.y - pb.y, pa.z - pb.z); }
		public static Vector3 operator *(Vector3 pa, float pd) { return new Vector3(pa.x * pd, pa.y * pd, pa.z * pd); }
		public static Vector3 operator /(Vector3 pa, float pd) { return new Vector3(pa.x / pd, pa.y / pd, pa.z / pd); }
		public static bool operator ==(Vector3 pa, Vector3 pb) { return (pa - pb).sqrMagnitude < 9.99999944E-11f; }
		public static bool operator !=(Vector3 pa, Vector3 pb) { return !(pa == pb); }
		public override bool Equals(object pother) { return pother is Vector3 v && x == v.x && y == v.y && z == v.z; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float px, float py, float pz, float pw) { x = px; y = py; z = pz; w = pw; }
		public static Vector4 zero { get { return new Vector4(0, 0, 0, 0); } }
		public static bool operator ==(Vector4 pa, Vector4 pb)
		{
			float dx = pa.x - pb.x, dy = pa.y - pb.y, dz = pa.z - pb.z, dw = pa.w - pb.w;
			return dx * dx + dy * dy + dz * dz + dw * dw < 9.99999944E-11f;
		}
		public static bool operator !=(Vector4 pa, Vector4 pb) { return !(pa == pb); }
		public override bool Equals(object pother) { return pother is Vector4 v && x == v.x && y == v.y && z == v.z && w == v.w; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float px, float py, float pz, float pw) { x = px; y = py; z = pz; w = pw; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float pangle, Vector3 paxis)
		{
			Vector3 a = paxis.normalized * Mathf.Sin(pangle * Mathf.Deg2Rad * 0.5f);
			return new Quaternion(a.x, a.y, a.z, Mathf.Cos(pangle * Mathf.Deg2Rad * 0.5f));
		}
		// Unity's order: Z first, then X, then Y (about the fixed axes).
		public static Quaternion Euler(float px, float py, float pz)
		{
			return AngleAxis(py, Vector3.up) * AngleAxis(px, Vector3.right) * AngleAxis(pz, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 pangles) { return Euler(pangles.x, pangles.y, pangles.z); }

		public Vector3 eulerAngles
		{
			get
			{
				// From the rotation matrix R = Ry * Rx * Rz (doubles; atan2 keeps X exact near +-90).
				double m12 = 2.0 * ((double)y * z - (double)w * x), m02 = 2.0 * ((double)x * z + (double)w * y), m22 = 1.0 - 2.0 * ((double)x * x + (double)y * y);
				double cx = Math.Sqrt(m02 * m02 + m22 * m22), ex = Math.Atan2(-m12, cx), ey, ez;
				if (cx > 1E-03) { ey = Math.Atan2(m02, m22); ez = Math.Atan2(2.0 * ((double)x * y + (double)w * z), 1.0 - 2.0 * ((double)x * x + (double)z * z)); }
				else { ey = Math.Atan2(-2.0 * ((double)x * z - (double)w * y), 1.0 - 2.0 * ((double)y * y + (double)z * z)); ez = 0.0; }
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}
		static float Wrap(double prad) { float d = Mathf.Repeat((float)(prad * 180.0 / Math.PI), 360f); return d >= 360f ? 0f : d; }

		public static Quaternion LookRotation(Vector3 pforward, Vector3 pup)
		{
			Vector3 fz = pforward.normalized;
			// A zero forward vector quietly gives identity here, whereas Unity also logs that the
			// look rotation viewing vector is zero.
			if (fz == Vector3.zero) return identity;
			Vector3 rx = Vector3.Cross(pup, fz).normalized;
			if (rx == Vector3.zero) rx = Vector3.right;
			Matrix4x4 m = Matrix4x4.identity;
			Vector3 uy = Vector3.Cross(fz, rx);
			for (int i = 0; i < 3; i++) { m[i, 0] = rx[i]; m[i, 1] = uy[i]; m[i, 2] = fz[i]; }
			return m.rotation;
		}

		public static float Dot(Quaternion pa, Quaternion pb) { return pa.x * pb.x + pa.y * pb.y + pa.z * pb.z + pa.w * pb.w; }
		public static Quaternion Inverse(Quaternion pq) { return new Quaternion(-pq.x, -pq.y, -pq.z, pq.w); }
		public static Quaternion Lerp(Quaternion pa, Quaternion pb, float pt)
		{
			pt = Mathf.Clamp01(pt);
			float s = Dot(pa, pb) < 0f ? -pt : pt;
			return Normalize(new Quaternion(pa.x * (1 - pt) + pb.x * s, pa.y * (1 - pt) + pb.y * s, pa.z * (1 - pt) + pb.z * s, pa.w * (1 - pt) + pb.w * s));
		}
		static Quaternion Normalize(Quaternion pq)
		{
			float m = Mathf.Sqrt(Dot(pq, pq));
			return m < Mathf.Epsilon ? identity : new Quaternion(pq.x / m, pq.y / m, pq.z / m, pq.w / m);
		}

		public static Quaternion operator *(Quaternion pa, Quaternion pb)
		{
			return new Quaternion(
				pa.w * pb.x + pa.x * pb.w + pa.y * pb.z - pa.z * pb.y,
				pa.w * pb.y + pa.y * pb.w + pa.z * pb.x - pa.x * pb.z,
				pa.w * pb.z + pa.z * pb.w + pa.x * pb.y - pa.y * pb.x,
				pa.w * pb.w - pa.x * pb.x - pa.y * pb.y - pa.z * pb.z);
		}
		public static Vector3 operator *(Quaternion pq, Vector3 pv)
		{
			Vector3 u = new Vector3(pq.x, pq.y, pq.z), t = Vector3.Cross(u, pv) * 2f;
			return pv + t * pq.w + Vector3.Cross(u, t);
		}
		public static bool operator ==(Quaternion pa, Quaternion pb) { return Dot(pa, pb) > 0.999999f; }
		public static bool operator !=(Quaternion pa, Quaternion pb) { return !(pa == pb); }
		public override bool Equals(object pother) { return pother is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Matrix4x4
	{
		public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;

		public float this[int prow, int pcol] { get { return this[prow + pcol * 4]; } set { this[prow + pcol * 4] = value; } }
		public float this[int pi]
		{
			get
			{
				switch (pi)
				{
					case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
					case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
					case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
					case 12: return m03; case 13: return m13; case 14: return m23; case 15: return m33;
					default: throw new IndexOutOfRangeException();
				}
			}
			set
			{
				switch (pi)
				{
					case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
					case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
					case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
					case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
					default: throw new IndexOutOfRangeException();
				}
			}
		}

		public static Matrix4x4 zero { get { return new Matrix4x4(); } }
		public static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 }; } }

		public static Matrix4x4 TRS(Vector3 ppos, Quaternion pq, Vector3 ps)
		{
			float x = pq.x, y = pq.y, z = pq.z, w = pq.w;
			return new Matrix4x4
			{
				m00 = (1 - 2 * (y * y + z * z)) * ps.x, m01 = 2 * (x * y - w * z) * ps.y, m02 = 2 * (x * z + w * y) * ps.z, m03 = ppos.x,
				m10 = 2 * (x * y + w * z) * ps.x, m11 = (1 - 2 * (x * x + z * z)) * ps.y, m12 = 2 * (y * z - w * x) * ps.z, m13 = ppos.y,
				m20 = 2 * (x * z - w * y) * ps.x, m21 = 2 * (y * z + w * x) * ps.y, m22 = (1 - 2 * (x * x + y * y)) * ps.z, m23 = ppos.z,
				m33 = 1
			};
		}

		// The rotation of a matrix whose 3x3 part is a pure rotation.
		internal Quaternion rotation
		{
			get
			{
				float t = m00 + m11 + m22, s;
				if (t > 0f) { s = Mathf.Sqrt(t + 1f) * 2f; return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s); }
				if (m00 > m11 && m00 > m22) { s = Mathf.Sqrt(1f + m00 - m11 - m22) * 2f; return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
				if (m11 > m22) { s = Mathf.Sqrt(1f + m11 - m00 - m22) * 2f; return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s); }
				s = Mathf.Sqrt(1f + m22 - m00 - m11) * 2f;
				return new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
		}

		public Matrix4x4 inverse
		{
			get
			{
				// Gauss-Jordan with partial pivoting; a singular matrix gives zero, as in Unity.
				Matrix4x4 a = this, r = identity;
				for (int c = 0; c < 4; c++)
				{
					int p = c;
					for (int i = c + 1; i < 4; i++) if (Mathf.Abs(a[i, c]) > Mathf.Abs(a[p, c])) p = i;
					if (Mathf.Abs(a[p, c]) < 1E-12f) return zero;
					for (int j = 0; j < 4; j++) { float t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t; t = r[c, j]; r[c, j] = r[p, j]; r[p, j] = t; }
					float d = a[c, c];
					for (int j = 0; j < 4; j++) { a[c, j] /= d; r[c, j] /= d; }
					for (int i = 0; i < 4; i++)
					{
						if (i == c) continue;
						float f = a[i, c];
						for (int j = 0; j < 4; j++) { a[i, j] -= f * a[c, j]; r[i, j] -= f * r[c, j]; }
					}
				}
				return r;
			}
		}

		public static Matrix4x4 operator *(Matrix4x4 pa, Matrix4x4 pb)
		{
			Matrix4x4 r = new Matrix4x4();
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					r[i, j] = pa[i, 0] * pb[0, j] + pa[i, 1] * pb[1, j] + pa[i, 2] * pb[2, j] + pa[i, 3] * pb[3, j];
			return r;
		}

		public Vector3 MultiplyPoint3x4(Vector3 pv)
		{
			return new Vector3(m00 * pv.x + m01 * pv.y + m02 * pv.z + m03, m10 * pv.x + m11 * pv.y + m12 * pv.z + m13, m20 * pv.x + m21 * pv.y + m22 * pv.z + m23);
		}
		public Vector3 MultiplyVector(Vector3 pv)
		{
			return new Vector3(m00 * pv.x + m01 * pv.y + m02 * pv.z, m10 * pv.x + m11 * pv.y + m12 * pv.z, m20 * pv.x + m21 * pv.y + m22 * pv.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float pr, float pg, float pb, float pa) { r = pr; g = pg; b = pb; a = pa; }
		public Color(float pr, float pg, float pb) : this(pr, pg, pb, 1f) { }

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.921568632f, 0.0156862754f); } }

		public static Color Lerp(Color pa, Color pb, float pt)
		{
			pt = Mathf.Clamp01(pt);
			return new Color(pa.r + (pb.r - pa.r) * pt, pa.g + (pb.g - pa.g) * pt, pa.b + (pb.b - pa.b) * pt, pa.a + (pb.a - pa.a) * pt);
		}
		public static bool operator ==(Color pa, Color pb) { return new Vector4(pa.r, pa.g, pa.b, pa.a) == new Vector4(pb.r, pb.g, pb.b, pb.a); }
		public static bool operator !=(Color pa, Color pb) { return !(pa == pb); }
		public static implicit operator Color(Color32 pc) { return new Color(pc.r / 255f, pc.g / 255f, pc.b / 255f, pc.a / 255f); }
		public override bool Equals(object pother) { return pother is Color c && r == c.r && g == c.g && b == c.b && a == c.a; }
		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte pr, byte pg, byte pb, byte pa) { r = pr; g = pg; b = pb; a = pa; }
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 pcenter, Vector3 psize) { center = pcenter; extents = psize * 0.5f; }

		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public void SetMinMax(Vector3 pmin, Vector3 pmax) { extents = (pmax - pmin) * 0.5f; center = pmin + extents; }
		public void Encapsulate(Vector3 ppoint) { SetMinMax(Vector3.Min(min, ppoint), Vector3.Max(max, ppoint)); }
		public bool Intersects(Bounds pb)
		{
			Vector3 lo = min, hi = max, olo = pb.min, ohi = pb.max;
			return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
		}
		// The box around the given points (zero bounds at the origin when there are none).
		internal static Bounds Around(IEnumerable<Vector3> ppoints)
		{
			Bounds b = new Bounds();
			bool first = true;
			foreach (Vector3 p in ppoints)
			{
				if (first) { b = new Bounds(p, Vector3.zero); first = false; }
				else b.Encapsulate(p);
			}
			return b;
		}
		public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
	}

	public struct Ray
	{
		Vector3 mdirection;
		public Vector3 origin;
		public Ray(Vector3 porigin, Vector3 pdirection) { origin = porigin; mdirection = pdirection.normalized; }
		public Vector3 direction { get { return mdirection; } }
		public Vector3 GetPoint(float pdistance) { return origin + mdirection * pdistance; }
		public override string ToString() { return "Origin: " + origin + ", Dir: " + mdirection; }
	}
}
