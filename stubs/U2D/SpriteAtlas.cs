// Stand-in for Unity's sprite atlas asset (UnityEngine.U2D.SpriteAtlas): a list of sprites looked up by name.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : ScriptableObject
    {
        public List<Sprite> sprites = new List<Sprite>();

        /// <summary>The atlas's sprite of that name, or null.</summary>
        public Sprite GetSprite(string name)
        {
            return sprites.Find(s => s != null && s.name == name);
        }
    }
}
