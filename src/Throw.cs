/*
 * After a 0.63 second wind-up, spawns one projectile for each throw angle at the attack point,
 * then plays the throw sound at the camera.
 */
using UnityEngine;
using System.Collections;

public class Throw : MonoBehaviour {


	public float[] throwAngles;
	public Transform[] attackPrefab;
	public GameObject attackPoint;


	public AudioClip attackSnd;



	public IEnumerator Shoot(int attackType)
	{
		yield return new WaitForSeconds(0.63f);

		for(int i = 0;i<throwAngles.Length;i++)
		{
			Vector3 tempAngle = transform.rotation.eulerAngles;
			tempAngle.y = throwAngles[i];
			attackPoint.transform.localRotation = Quaternion.Euler(tempAngle);			
			
			if(attackType == 0)
			{
				Instantiate(attackPrefab[0],attackPoint.transform.position,attackPoint.transform.rotation);				
			}
			else
			{
				// The int overload of Random.Range excludes its upper bound, so only
				// attackPrefab[1] or [2] is picked; attackPrefab needs at least three entries.
				Instantiate(attackPrefab[Random.Range(1,3)],attackPoint.transform.position,attackPoint.transform.rotation);				

			}
		}

		AudioSource.PlayClipAtPoint (attackSnd, Camera.main.transform.position);

	}
	

	
	
}
