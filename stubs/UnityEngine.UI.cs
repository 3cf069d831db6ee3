// Stand-in for the engine's UI components (UnityEngine.UI): only the members that the scripts in src/
// use. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public Color color = new Color(1, 1, 1, 1);

        /// <summary>Kept within 0..1, as the engine does.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = value < 0f ? 0f : value > 1f ? 1f : value; }
        }
    }

    public class Button : Behaviour { }
}
