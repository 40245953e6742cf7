// Stand-in for the engine's UI components (UnityEngine.UI) and the scene-management namespace:
// they hold the values the scripts set and read; nothing is drawn.
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
