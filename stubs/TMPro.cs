// A plain stand-in for TextMesh Pro, holding only what the game's scripts use: it draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
