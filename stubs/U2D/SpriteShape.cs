// Stand-in for the 2D SpriteShape package's shape profile asset (UnityEngine.U2D.SpriteShape).
namespace UnityEngine.U2D
{
    public class SpriteShape : ScriptableObject
    {
    }
}
