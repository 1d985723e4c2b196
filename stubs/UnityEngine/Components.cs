// Stand-in for Unity's sprites, colliders, animators and sound (not a rebuild): triggers and clips print a line.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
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
