/*
 * Flashes a sprite between ColorChangeTo and white, holding the first for FrameDelay seconds and
 * white for InitDelay seconds. stop and restore let other scripts pause and resume the flashing.
 */
using UnityEngine;
using System.Collections;

public class ColorChanging : MonoBehaviour {

	public Color ColorChangeTo;
	public float FrameDelay =5f;
	public float InitDelay;
	SpriteRenderer sp;
	Color _initColor;
	bool breakIenum;
	Coroutine routine;
	void Start () {
		sp=this.gameObject.GetComponent<SpriteRenderer>();
		_initColor=Color.white;
	}
	public void stop(){
		breakIenum=true;
		if (routine != null) StopCoroutine(routine);
		routine=null;
	}
	/// <summary>
	/// Start is called here when restore runs before Start has cached the renderer. The color is
	/// reset to white, not to the sprite's original color, and a second loop starts only when none
	/// is running.
	/// </summary>
	public void restore(){
		if(!sp) Start();
		sp.color=_initColor;
		if (routine == null) {
			breakIenum=false;
			StartCoroutine(startAnim());
		}	}
	void OnDisable(){
		stop();
	}
	
	IEnumerator startAnim() {
		routine=StartCoroutine(runAnim());
		yield return null;
	}
	/// <summary>
	/// Keeps its value across stop and restore, so a restarted loop can begin on either color.
	/// </summary>
	bool cycleIdentifier;
	
	IEnumerator runAnim () {
		while(true){
			if (breakIenum) break;
			if(!cycleIdentifier){
				sp.color=ColorChangeTo;
			}else{
				sp.color=_initColor;
			}
			cycleIdentifier=!cycleIdentifier;
			yield return new WaitForSeconds(FrameDelay);
			if(!cycleIdentifier){
				sp.color=ColorChangeTo;
			}else{
				sp.color=_initColor;
			}
			cycleIdentifier=!cycleIdentifier;
			yield return new WaitForSeconds(InitDelay);
		}
	}
}
