/*
 * Each time the object is enabled, it starts a looping punch-scale of 0.1 after a one-second
 * delay, and disabling it stops every iTween on the object.
 */
using UnityEngine;
using System.Collections;

public class NewRecordAnim : MonoBehaviour {
	void OnEnable(){
		Hashtable ht=new Hashtable();
		ht.Add("name","newrecord");
		ht.Add("x",0.1F);
		ht.Add("y",0.1F);
		ht.Add("delay",1f);
		ht.Add("time",0.5f);
		ht.Add("looptype",iTween.LoopType.loop);
		iTween.PunchScale(gameObject,ht);
	}
	void OnDisable(){
		iTween.Stop(gameObject);
	}
}
