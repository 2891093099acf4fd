// Stand-in for UnityEngine.Matrix4x4 (4x4 transform matrix, built from columns).
namespace UnityEngine
{
	public struct Matrix4x4
	{
		readonly Vector4 c0, c1, c2, c3;
		public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3) { c0 = column0; c1 = column1; c2 = column2; c3 = column3; }
		public static Vector4 operator *(Matrix4x4 m, Vector4 v) => m.c0 * v.x + m.c1 * v.y + m.c2 * v.z + m.c3 * v.w;
	}
}
