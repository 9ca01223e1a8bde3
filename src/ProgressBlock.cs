/*
 * Repeats the SimpleAxisMove loop forever. Each pass runs the base LoopUpdate to completion, waits
 * for the end of the frame and starts it again; Start first stores the current position in pos.
 */
using UnityEngine;
using System.Collections;

public class ProgressBlock : SimpleAxisMove
{
    public ProgressBlock()
    {
    }

    protected override IEnumerator LoopUpdate()
    {
        while(true){
            yield return StartCoroutine(base.LoopUpdate());
            yield return new WaitForEndOfFrame();
        }
    }
	// Use this for initialization
	void Start () {

		pos = transform.position;
		
		StartCoroutine(LoopUpdate());
	}
}
