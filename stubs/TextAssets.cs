// Stand-ins for TextMeshPro's text component, which the scripts only hold, and the Text Animator's
// player, which writes the text it is given through Debug.Log.
namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
    }
}

namespace Febucci.UI
{
    public class TextAnimatorPlayer : UnityEngine.MonoBehaviour
    {
        public void ShowText(string text)
        {
            UnityEngine.Debug.Log(text);
        }
    }
}
