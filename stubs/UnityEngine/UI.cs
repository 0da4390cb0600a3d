// Stand-in for the Unity engine's UI and event system (it does not run here): the members the
// game's scripts use. The host calls the handlers that a scene would wire to its buttons.
namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerClickHandler
	{
		void OnPointerClick (PointerEventData eventData);
	}
}
