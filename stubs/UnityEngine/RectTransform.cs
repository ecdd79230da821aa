// Stand-in for Unity's UnityEngine (engine host): the Transform of UI objects, a rectangle centred on its position.
namespace UnityEngine
{
	/// <summary>
	/// anchoredPosition is just localPosition here, and GetWorldCorners assumes a centred pivot,
	/// ignoring the anchors and pivot Unity uses.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Vector3 half = Vector3.Scale(lossyScale, new Vector3(sizeDelta.x / 2f, sizeDelta.y / 2f, 0f));
			Quaternion rot = rotation;
			Vector3 pos = position;
			fourCornersArray[0] = pos + rot * new Vector3(-half.x, -half.y, 0f);
			fourCornersArray[1] = pos + rot * new Vector3(-half.x, half.y, 0f);
			fourCornersArray[2] = pos + rot * new Vector3(half.x, half.y, 0f);
			fourCornersArray[3] = pos + rot * new Vector3(half.x, -half.y, 0f);
		}

		internal override void CopyFrom(Transform source)
		{
			base.CopyFrom(source);
			if (source is RectTransform rt)
				sizeDelta = rt.sizeDelta;
		}
	}
}
