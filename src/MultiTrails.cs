/*
 * Turns emission of the Trail and SmokeTrail on or off together, so both effects start and stop as
 * one.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class MultiTrails : MonoBehaviour {

	[Separator("Trails")]
	public SmokeTrail smokeTrail;
	public Trail trail;

    public void TrailEmit() 
	{
		trail.Emit = true;
		smokeTrail.Emit = true;

	}

	public void TrailStopEmit() 
	{
		trail.Emit = false;
		smokeTrail.Emit = false;

	}
}
