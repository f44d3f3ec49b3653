// Stand-in for Unity UI: the fields the game sets.
namespace UnityEngine.UI;

public class Text : MonoBehaviour
{
    public string text;
}

public class Button : MonoBehaviour
{
    public bool interactable = true;
}

public class RawImage : MonoBehaviour
{
    public Texture texture;
}
