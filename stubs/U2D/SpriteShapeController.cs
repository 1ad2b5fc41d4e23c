// Stand-in for the 2D SpriteShape package's controller (UnityEngine.U2D.SpriteShapeController): holds the shape profile it draws with.
namespace UnityEngine.U2D
{
    public class SpriteShapeController : Behaviour
    {
        public SpriteShape spriteShape;
    }
}
