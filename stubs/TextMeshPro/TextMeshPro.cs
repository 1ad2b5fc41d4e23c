// Stand-in for TextMesh Pro's world-space label (TMPro.TextMeshPro): holds the text it would draw.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Behaviour
    {
        public string text = "";
    }
}
