// Stand-ins for two Asset Store packages: Edy's Vehicle Physics (EVP) and Simple Waypoint System (SWS).
// Only the fields the game sets; the stand-in engine has no physics or paths for them to act on.
using UnityEngine;

namespace EVP {
	public class VehicleCameraController : MonoBehaviour { public Transform target; }
	public class RigidbodyPause : MonoBehaviour { public bool pause; }
}

namespace SWS {
	public class splineMove : MonoBehaviour {}
}
