// A plain stand-in for TextMeshPro, not TextMeshPro itself: a text with its colour.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
