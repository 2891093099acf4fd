// Stand-in for UnityEngine.Random (int Range excludes max, float Range includes it).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>
		/// The same seed gives other numbers here than in Unity.
		/// </summary>
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min > max ? max + 1 + rng.Next(0, min - max) : min;
		public static float Range(float min, float max) { float t = (float)rng.NextDouble() * 1.0000001f; if (t > 1f) t = 1f; return min + (max - min) * t; }
		public static Vector2 insideUnitCircle { get { double a = rng.NextDouble() * 2 * System.Math.PI, r = System.Math.Sqrt(rng.NextDouble()); return new Vector2((float)(r * System.Math.Cos(a)), (float)(r * System.Math.Sin(a))); } }
	}
}
