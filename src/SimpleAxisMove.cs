/*
 * Abstract base for simple movers: LoopUpdate moves pos by the per-frame amounts times way (1
 * forward, -1 back), places the object there and ends after one step.
 */
using UnityEngine;
using System.Collections;

public abstract class SimpleAxisMove : MonoBehaviour {

	public Vector3 pos;
	public float pixelsByFrameOnX=0.5f;
	public float pixelsByFrameOnY=0.5f;
	public int way=1;

	protected virtual IEnumerator LoopUpdate(){
		pos.x+=pixelsByFrameOnX*way;
		pos.y+=pixelsByFrameOnY*way;
		transform.position=pos;
		yield return new WaitForEndOfFrame();
	}
}
