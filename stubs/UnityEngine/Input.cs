// Stand-in for Unity's legacy UnityEngine.Input, reading the host's device.
namespace UnityEngine
{
	public enum KeyCode
	{
		Space = 32
	}

	public static class Input
	{
		public static Vector3 mousePosition
		{
			get { return Host.Device.MousePosition; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Host.Device.GetButtonDown(key.ToString());
		}
	}
}
