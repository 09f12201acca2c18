// Stand-in for Unity's 2D joints: they keep their values; an enabled joint stops contacts between the two bodies it joins (no solver).
namespace UnityEngine
{
    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class SpringJoint2D : Joint2D { }
}
