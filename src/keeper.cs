/*
 * Makes a goalkeeper dive: each run of the Defend coroutine picks a side at random, plays that
 * side's animation, shifts the keeper once, waits two seconds, then snaps back to originalPos.
 * Start must run first so the Animator is cached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class keeper : MonoBehaviour
{
    private FootBallScript fs;
 
    public int num;

    public float rightSteps, leftSteps;

    public GameObject originalPos;

    Animator animator;

    public keeper()
    {
       
    }

    // Start is called before the first frame update
    void Start()
    {

         fs = FindObjectOfType<FootBallScript>();
        animator = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator Defend()
    {

        // Integer Random.Range excludes 10, so num is 0 to 9: six values dive left and four dive
        // right.
        num = Random.Range(0, 10);

        Vector3 newPosition = this.transform.position;

         if (num <= 5)

        {

            animator.Play("left");


            // One frame-scaled step: leftSteps 50 at deltaTime 0.02 moves z by 1 and y by 0.04.
            newPosition.y += 2 * Time.deltaTime;
            newPosition.z += leftSteps * Time.deltaTime;

            this.transform.position = newPosition;

            yield return new WaitForSeconds(2);

            this.transform.position = originalPos.transform.position;

        }



        if(num>5)

        {

            animator.Play("right");

            newPosition.y += 2 * Time.deltaTime;
            newPosition.z -= rightSteps * Time.deltaTime;

            this.transform.position = newPosition;

            // This pause only happens if Defend is run through StartCoroutine.
            yield return new WaitForSeconds(2);

            this.transform.position = originalPos.transform.position;

        }



    }
}
