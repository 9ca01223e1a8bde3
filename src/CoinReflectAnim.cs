/*
 * Once enabled, waits one second and then loops a scale pulse on the object: up to 5, then 7, then
 * down to 0, about 4.5 seconds per cycle.
 */
using UnityEngine;
using System.Collections;

public class CoinReflectAnim : MonoBehaviour {
	bool breakIenum;
	#region init Coroutine

	void OnEnable(){
		breakIenum=false;
		StartCoroutine(startAnim());
	}
	void OnDisable(){
		breakIenum=true;
	}
	IEnumerator startAnim() {
		yield return new WaitForSeconds(1.0f);
		StartCoroutine(runAnim());
		yield return null;
	}
	
	IEnumerator runAnim () {
		Hashtable ht=new Hashtable();
		ht.Add("x",5f);
		ht.Add("y",5f);
		ht.Add("time",0.8f);
		Hashtable ht2 =new Hashtable();
		ht2.Add("x",0f);
		ht2.Add("y",0f);
		ht2.Add("time",0.8f);
		while(true){
			// Disabling only sets the flag, and the flag is read at the top of each cycle, so a
			// cycle already begun runs on.
			if (breakIenum) break;
			iTween.ScaleTo(this.gameObject,ht);
			yield return new WaitForSeconds(1.0f);
			iTween.ScaleTo(this.gameObject,new Vector3(7,7,1),1f);
			yield return new WaitForSeconds(1.0f);
			iTween.ScaleTo(this.gameObject,ht2);
			yield return new WaitForSeconds(2.5f);
		}
	}
	#endregion
}
