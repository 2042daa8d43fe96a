// Stand-in for spine-unity's SkeletonRagdoll2D module: Apply switches the skeleton to ragdoll (no bones are simulated here).
using UnityEngine;

namespace Spine.Unity.Modules
{
    public class SkeletonRagdoll2D : MonoBehaviour
    {
        public bool IsActive { get; private set; }
        public void Apply() { IsActive = true; }
    }
}
