// Stand-in for the engine's UI package, not the package: what the scripts set on images, texts and
// buttons, kept for a reader.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class Text : Component
    {
        public Color color;
    }

    public class Button : Component
    {
    }
}
