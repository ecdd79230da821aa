// Stand-in for Unity's UnityEngine (engine host): a perspective camera projecting between world and screen.
using Host;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Engine.gameObjects)
				{
					Camera cam = go.Live ? go.GetComponent<Camera>() : null;
					if (cam == null)
						continue;
					if (go.tag == "MainCamera")
						return cam;
					// With no camera tagged MainCamera, Unity gives null, but this stub falls back
					// to the first live camera.
					first = first ?? cam;
				}
				return first;
			}
		}

		private float FocalLength
		{
			get { return Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = FocalLength / p.z;
			return new Vector3(Screen.width / 2f + p.x * f, Screen.height / 2f + p.y * f, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float f = FocalLength;
			var direction = new Vector3((position.x - Screen.width / 2f) / f, (position.y - Screen.height / 2f) / f, 1f);
			return new Ray(transform.position, transform.rotation * direction);
		}
	}
}
