// Stand-in for Unity's UnityEngine (engine host): an infinite plane that rays can be cast against.
namespace UnityEngine
{
	public struct Plane
	{
		private readonly Vector3 _normal;
		private readonly Vector3 _point;

		public Plane(Vector3 normal, Vector3 point)
		{
			_normal = normal;
			_point = point;
		}

		/// <summary>How far along the ray it meets the plane; false when the ray runs beside it or away from it.</summary>
		public bool Raycast(Ray ray, out float enter)
		{
			float towards = Vector3.Dot(ray.direction, _normal);
			enter = towards == 0f ? 0f : Vector3.Dot(_point - ray.origin, _normal) / towards;
			return enter > 0f;
		}
	}
}
