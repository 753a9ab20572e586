// Stand-in for Unity's UI (UnityEngine.UI) and the namespaces that the scripts name in a using
// only (UnityEngine.EventSystems, UnityEngine.SceneManagement).
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
        public Sprite sprite;
        public bool raycastTarget = true;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    // Holds the namespace, which the scripts name in a using and use nothing of.
    static class Namespace { }
}

namespace UnityEngine.SceneManagement
{
    static class Namespace { }
}
