// Stands in for Unity's UI: the text, button and image components that src/ uses.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour { }

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
