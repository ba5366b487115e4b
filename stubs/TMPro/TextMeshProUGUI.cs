// Stand-in for TextMeshPro's UI text (TMPro.TextMeshProUGUI): no text rendering, so it holds the
// text and the colour (from Graphic) that the game sets.
using UnityEngine.UI;

namespace TMPro
{
	public class TextMeshProUGUI : Graphic
	{
		public string text { get; set; } = "";
	}
}
