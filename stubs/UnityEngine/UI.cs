// Stand-in for Unity's UI widgets: they hold what the scripts set; nothing is drawn.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Slider : Behaviour {
		public float value;
	}
}
