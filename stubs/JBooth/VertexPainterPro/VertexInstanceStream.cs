// Stand-in for JBooth Vertex Painter Pro (per-instance vertex colour stream).
using UnityEngine;

namespace JBooth.VertexPainterPro
{
	public class VertexInstanceStream : MonoBehaviour
	{
	}
}
