/*
 * Moves the object back and forth along x, turning around at ±2.4, and leaves each step to the
 * base LoopUpdate.
 */
using UnityEngine;
using System.Collections;

public class SliceChecker : SimpleAxisMove {

	protected override IEnumerator LoopUpdate(){

        while (true) {
            // Checked before each base step; reaching or passing either bound flips the direction.
            if (pos.x <= -2.4 || pos.x >= 2.4) {              
                way *= -1;
            }

			yield return StartCoroutine (base.LoopUpdate ());
			yield return new WaitForEndOfFrame ();
		}
	}

	// Use this for initialization
	void Start () {
        // Seeds pos from the transform before the loop begins.
        pos = transform.position;
		StartCoroutine (LoopUpdate ());
	}

}
