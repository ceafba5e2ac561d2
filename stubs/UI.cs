// Stand-in for the engine's UI library: each part keeps what was set; nothing is drawn. Not the engine.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
    }
}

namespace UnityEngine.SceneManagement
{
    // Only the namespace is needed: the scripts import it and call nothing in it.
    public static class SceneManager
    {
    }
}
