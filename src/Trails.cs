/*
 * Turns emission of one Trail on or off through two public methods.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class Trails : MonoBehaviour {

	public Trail trail;

	public void TrailEmit() 
	{
		trail.Emit = true;
	}

	public void TrailStopEmit() 
	{
		trail.Emit = false;
		
	}
}
