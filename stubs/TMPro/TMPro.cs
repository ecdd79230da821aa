// Stand-in for TextMeshPro (TMPro text components).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text = "";

		public string text
		{
			get { return m_text; }
			// Only stores; TextMeshPro also rebuilds the mesh.
			set { m_text = value; }
		}
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}
}
