// Stand-in for the UIEffect package's dissolve effect (Coffee.UIExtensions.UIDissolve): holds the dissolve location 0..1.
using UnityEngine;

namespace Coffee.UIExtensions
{
    public class UIDissolve : Behaviour
    {
        public float location = 0.5f;
    }
}
