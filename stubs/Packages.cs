// Stand-ins for three small outside packages the scripts call: the trail effects (Trail and
// SmokeTrail, each with Emit), the standard assets' touch button handler (SetUpState), and the bike
// physics package's control hub, which _Bike only looks up.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class Trail : MonoBehaviour { public bool Emit; }
	public class SmokeTrail : MonoBehaviour { public bool Emit; }
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public class ButtonHandler : MonoBehaviour
	{
		public bool pressed;
		public void SetUpState() { pressed = false; }
	}
}

public class controlHub : MonoBehaviour { }
