// Stand-in for Unity's UI components (UnityEngine.UI) and for UnityEngine.SceneManagement, which
// the game's scripts import but call nothing in. Unity is not on these machines; a host reads the
// labels to show the screen.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
