// Stand-in for Unity's sprites, colliders, animators and sound (not a rebuild): a new sprite, a trigger and a clip print a line.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        Sprite sprite_value;

        public Sprite sprite
        {
            get { return sprite_value; }
            set { Screen.change(ref sprite_value, value, this, Screen.name); }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            Screen.show(gameObject.name + " > " + name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Screen.show("sound " + clip.name);
        }
    }
}
