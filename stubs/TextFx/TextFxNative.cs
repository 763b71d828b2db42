// Stand-in for TextFx (Fenderrio): an animated text component that here only keeps the text it is given.
using UnityEngine;

namespace TextFx
{
	public class TextFxNative : MonoBehaviour
	{
		public string m_text = "";

		public void SetText(string text)
		{
			m_text = text;
		}
	}
}
