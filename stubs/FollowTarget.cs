// Stand-in for the standard assets' follow camera (not their code): after each Update it moves its
// own transform to the target's position.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {
        public Transform target;

        void LateUpdate()
        {
            if (target)
                transform.position = target.position;
        }
    }
}
