// Stand-in for the engine's small value types (stubs/, see README): Color, Rect, Matrix4x4, LayerMask.
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// There is no ToString override, so a Color prints as its type name, unlike Unity, which
    /// prints RGBA text.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color red => new Color(1f, 0f, 0f);
        public static Color green => new Color(0f, 1f, 0f);
        public static Color blue => new Color(0f, 0f, 1f);
        public static Color yellow => new Color(1f, 0.92f, 0.016f);
        public static Color white => new Color(1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})",
                x, y, width, height);
        }
    }

    // Holds the translation, rotation and scale it was built from; nothing multiplies by it here.
    public struct Matrix4x4
    {
        /// <summary>
        /// Unity's Matrix4x4 stores sixteen floats, m00 to m33; these three fields exist only in
        /// this stub.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;

        public static Matrix4x4 identity => TRS(Vector3.zero, Quaternion.identity, Vector3.one);

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Matrix4x4 m = new Matrix4x4();
            m.position = pos;
            m.rotation = q;
            m.scale = s;
            return m;
        }
    }

    // A bit mask of GameObject.layer values; converts to and from int.
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int bits)
        {
            LayerMask m = new LayerMask();
            m.value = bits;
            return m;
        }
    }
}
