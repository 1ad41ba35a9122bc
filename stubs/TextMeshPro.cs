// Stand-in for TextMesh Pro's UI text (stubs/, see README): holds the text, draws nothing.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
