// Stand-in for TextMeshPro's world-space text. No rendering: it keeps what it shows.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text;
    }
}
