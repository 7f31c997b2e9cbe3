// Stand-in for the two Standard Assets classes the scripts use: the third-person character (only the
// isHit flag the scripts read) and AutoCam, the follow camera on the camera rig.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public bool isHit;
    }
}

namespace UnityStandardAssets.Cameras
{
    /// <summary>Follows its target at the height and distance it was sent, looking at a point up the target.</summary>
    public class AutoCam : MonoBehaviour
    {
        public Transform target;
        public float height, distance, targetHeightRatio;

        void SetHeight(float value) => height = value;
        void SetDistance(float value) => distance = value;
        void SetTargetHeightRatio(float value) => targetHeightRatio = value;

        void LateUpdate()
        {
            if (!target) return;
            transform.position = target.position - target.forward * distance + Vector3.up * height;
            transform.LookAt(target.position + Vector3.up * (height * targetHeightRatio));
        }
    }
}
