// Stand-in for NGUI's UILabel and UISprite. No rendering: they keep what they show.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}
