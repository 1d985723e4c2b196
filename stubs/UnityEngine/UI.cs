// Stand-in for Unity's UI (UnityEngine.UI): a Text, an Image's sprite and its fill print their new value by their object's name.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        Sprite sprite_value;
        float fill_value;
        public Color color;

        public Sprite sprite
        {
            get { return sprite_value; }
            set { Screen.change(ref sprite_value, value, this, Screen.name); }
        }

        public float fillAmount
        {
            get { return fill_value; }
            set { Screen.change(ref fill_value, value, this, Screen.number); }
        }
    }

    public class Text : Behaviour
    {
        string value = "";

        public string text
        {
            get { return value; }
            set { Screen.change(ref this.value, value, this, v => v); }
        }
    }
}
