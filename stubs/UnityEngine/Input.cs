// Stand-in for the Unity engine (Input, KeyCode): only the device back key (Escape), pressed by the
// host; GetKeyDown is true during the one frame after the press. Not Unity itself.
namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		static KeyCode pressedKey;
		static int pressedFrame = -1;

		/// <summary>Not Unity: the host presses a key; it is down in the next frame.</summary>
		public static void Press(KeyCode key) { pressedKey = key; pressedFrame = Time.frameCount + 1; }
		public static bool GetKeyDown(KeyCode key) { return key == pressedKey && Time.frameCount == pressedFrame; }
	}
}
