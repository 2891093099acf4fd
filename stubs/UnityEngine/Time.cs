// Stand-in for UnityEngine.Time: game time advanced by the Player, 1/30 s a frame, scaled by timeScale; real time also runs in the background (`pause`).
namespace UnityEngine
{
	public static class Time
	{
		internal const float Frame = 1f / 30f;
		internal static double t, ut, away; // away: real time passed with no frame (the app in the background)
		internal static float dt, udt;
		static float scale = 1f;

		public static float deltaTime => dt;
		public static float unscaledDeltaTime => udt;
		public static float time => (float)t;
		public static float unscaledTime => (float)ut;
		public static float realtimeSinceStartup => (float)(ut + away);
		public static float timeScale { get => scale; set => scale = value < 0 ? 0 : value; }
		public static int frameCount { get; internal set; }

		internal static void Advance()
		{
			frameCount++;
			udt = Frame; dt = Frame * scale;
			t += dt; ut += udt;
		}
		internal static void Reset() { t = ut = away = 0; dt = udt = 0; scale = 1f; frameCount = 0; }
	}
}
