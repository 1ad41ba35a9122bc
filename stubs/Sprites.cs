// Stand-in for the engine's sprites (stubs/, see README): a named asset and the component showing it.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite()
        {
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
