// Stand-in for Unity's UI (UnityEngine.UI): a Text prints its new text by its object's name.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color;
        public float fillAmount;
    }

    public class Text : Behaviour
    {
        string value = "";

        public string text
        {
            get { return value; }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    Screen.show(gameObject.name + ": " + value);
                }
            }
        }
    }
}
