using UnityEngine;

/// <summary>
/// Marks a racer in the level; it is only looked up.
/// </summary>
public class Racer : MonoBehaviour {
}
