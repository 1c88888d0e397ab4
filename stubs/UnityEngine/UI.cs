// Stand-in for Unity's UI: buttons, images and texts, with only the members the game's scripts call.
namespace UnityEngine.UI {

	public class Button : Behaviour {

		public bool interactable = true;
	}

	public class Image : Behaviour {

		/// <summary>
		/// Unity starts a Graphic's colour white.
		/// </summary>
		public Color color;
	}

	public class Text : Behaviour {

		public string text = "";
		public Color color;
	}
}
