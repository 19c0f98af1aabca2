using UnityEngine;

public class StarRotation : MonoBehaviour {
	public AudioClip starHitSound;
	[Range(3,10)]
	public float rotateSpeed =3f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// rotateSpeed is scaled by 100, so the default 3 spins 300 degrees per second.
		transform.Rotate(Vector3.forward,Time.deltaTime*rotateSpeed*100f);
	}
	void OnCollisionEnter(Collision hit) {
		Destroy (gameObject.transform.parent.gameObject);
		AudioSource.PlayClipAtPoint(starHitSound,transform.position);



	}
}
