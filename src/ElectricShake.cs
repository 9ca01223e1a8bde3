/*
 * Gives an object a repeating electric jolt: one second after restore, it punch-rotates on z, can
 * play a click, and swells then shrinks back, once every 3.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class ElectricShake : MonoBehaviour {
	public bool sound=true;
	public float amplifier=1;
	bool breakIenum;
	Vector3 initScale;
	/// <summary>
	/// The object must be active when this is called, because StartCoroutine cannot run on an
	/// inactive object.
	/// </summary>
	public void restore(){
		// routine holds startAnim, then the loop it starts; only stop clears it, so restore starts
		// nothing until stop has been called.
		if (routine == null) {
			breakIenum=false;
			routine=StartCoroutine(startAnim());
			}
	}
	// Use this for initialization
	void Awake () {
		delay=1.0f;
		initScale=this.transform.localScale;
	}
	public void stop(){
		breakIenum=true;
		if (routine != null) StopCoroutine(routine);
		routine=null;
	}
	void OnDisable(){
		stop();
	}
	Coroutine routine;
	float delay;
	IEnumerator startAnim() {
		yield return new WaitForSeconds (delay);
		this.transform.localScale = initScale;
		// routine now points at the loop, so stop halts the loop and not only this wrapper.
		routine=StartCoroutine(runAnim());
		yield return null;
	}
	
	IEnumerator runAnim () {
		Hashtable ht=new Hashtable();
		ht.Add("z",20*amplifier);
		ht.Add("time",1.2f);
		// The base scale is taken once, right after the reset above, so each cycle swells from the
		// initial scale by 0.1 times amplifier.
		Vector3 _cScale=this.gameObject.transform.localScale;
		while(true){
			if (breakIenum) break;
			iTween.PunchRotation(this.gameObject,ht);
			if(sound){
				GameManager.instance.soundManager.playClick2();
			}
			iTween.ScaleTo(this.gameObject,new Vector3(_cScale.x+0.1f*amplifier,_cScale.y+0.1f*amplifier,0),0.6f);
			yield return new WaitForSeconds(0.8f);
			iTween.ScaleTo(this.gameObject,_cScale,0.4f);
			yield return new WaitForSeconds(2.5f);
		}
	}
}
