// Stand-in for the Cinemachine package: a virtual camera that keeps its lens settings and shows
// nothing. Only the members the game's scripts and the example use.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
        public float NearClipPlane;
        public float FarClipPlane;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public LensSettings m_Lens;
    }
}
