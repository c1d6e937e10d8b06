// Stand-in for Unity's UI package (UnityEngine.UI): a label and an image that keep what they show.
// Not Unity's code.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
