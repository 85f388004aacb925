// A stand-in for TextMeshPro (TMPro): only the members that the scripts and the player call.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }

    public class TMP_InputField : UnityEngine.MonoBehaviour
    {
        public TextMeshProUGUI textComponent;
        string value = "";

        // What the field holds, shown in its text component.
        public string text
        {
            get => value;
            set
            {
                this.value = value;
                if (textComponent != null)
                {
                    textComponent.text = value;
                }
            }
        }
    }
}
