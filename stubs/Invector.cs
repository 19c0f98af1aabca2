// Stand-in for Invector's third-person character controller package: only the members the game's
// scripts touch (walk setting, melee weapon slot, generic action trigger settings).
using UnityEngine;

namespace Invector.CharacterController
{
	public class vThirdPersonController : MonoBehaviour
	{
		[System.Serializable]
		public class vMovementSpeed { public bool walkByDefault; }
		public vMovementSpeed freeSpeed = new vMovementSpeed();
	}
}

namespace Invector.CharacterController.Action
{
	/// <summary>An action trigger: which action it plays and how the level reacts.</summary>
	public class vTriggerGenericAction : MonoBehaviour
	{
		public string playAnimation;
		public bool fadeInOut;
		public float fadeInTime;
		public bool levelComplete;
		public float levelUpTime;
	}
}

namespace Invector
{
	public class vMeleeManager : MonoBehaviour
	{
		public GameObject rightWeapon;
		public void SetRightWeapon(GameObject weapon) { rightWeapon = weapon; }
	}
}
