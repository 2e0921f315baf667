// Stand-in for the NGUI widgets this project uses: each holds the one value the scripts read or set, and
// draws nothing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UIInput : MonoBehaviour
{
    public bool isSelected;
}
