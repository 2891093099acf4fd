// Stand-in for UnityEngine.Input and KeyCode: the start's `back` (Escape) and `tap` (mouse button 0) commands, one frame each.
namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		internal static bool backPending, tapPending;
		static bool back, tap;

		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && back;
		public static bool GetMouseButtonDown(int button) => button == 0 && tap;
		public static Vector3 mousePosition => tap ? new Vector3(Screen.width / 2f, Screen.height / 2f, 0) : Vector3.zero;

		internal static void BeginFrame() { back = backPending; tap = tapPending; backPending = tapPending = false; }
		internal static void Reset() { back = tap = backPending = tapPending = false; }
	}
}
