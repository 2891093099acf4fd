// Stand-in for UnityEngine.Matrix4x4 (4x4 transform matrix, built from columns).
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33;
		public Matrix4x4(Vector4 c0, Vector4 c1, Vector4 c2, Vector4 c3)
		{
			m00 = c0.x; m10 = c0.y; m20 = c0.z; m30 = c0.w; m01 = c1.x; m11 = c1.y; m21 = c1.z; m31 = c1.w;
			m02 = c2.x; m12 = c2.y; m22 = c2.z; m32 = c2.w; m03 = c3.x; m13 = c3.y; m23 = c3.z; m33 = c3.w;
		}
		public static Matrix4x4 identity => new Matrix4x4(new Vector4(1, 0, 0, 0), new Vector4(0, 1, 0, 0), new Vector4(0, 0, 1, 0), new Vector4(0, 0, 0, 1));
		public Vector4 GetColumn(int i) => i == 0 ? new Vector4(m00, m10, m20, m30) : i == 1 ? new Vector4(m01, m11, m21, m31) : i == 2 ? new Vector4(m02, m12, m22, m32) : new Vector4(m03, m13, m23, m33);
		public Vector4 GetRow(int i) => i == 0 ? new Vector4(m00, m01, m02, m03) : i == 1 ? new Vector4(m10, m11, m12, m13) : i == 2 ? new Vector4(m20, m21, m22, m23) : new Vector4(m30, m31, m32, m33);
		public float this[int row, int column] { get { var r = GetRow(row); return column == 0 ? r.x : column == 1 ? r.y : column == 2 ? r.z : r.w; } }
		public Vector3 MultiplyPoint3x4(Vector3 p) => new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03, m10 * p.x + m11 * p.y + m12 * p.z + m13, m20 * p.x + m21 * p.y + m22 * p.z + m23);
		public Vector3 MultiplyPoint(Vector3 p) { var v = MultiplyPoint3x4(p); float w = m30 * p.x + m31 * p.y + m32 * p.z + m33; return w == 0 ? v : v / w; }
		public Vector3 MultiplyVector(Vector3 v) => new Vector3(m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z);
		static float D(Vector4 a, Vector4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static Vector4 operator *(Matrix4x4 m, Vector4 v) => new Vector4(D(m.GetRow(0), v), D(m.GetRow(1), v), D(m.GetRow(2), v), D(m.GetRow(3), v));
		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			var c = new Vector4[4];
			for (int j = 0; j < 4; j++) { var bc = b.GetColumn(j); c[j] = new Vector4(D(a.GetRow(0), bc), D(a.GetRow(1), bc), D(a.GetRow(2), bc), D(a.GetRow(3), bc)); }
			return new Matrix4x4(c[0], c[1], c[2], c[3]);
		}
	}
}
