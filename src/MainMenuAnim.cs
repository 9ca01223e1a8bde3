/*
 * Runs the main menu's intro: the logo and the button bar slide in, then the play button, and then
 * the side buttons move to the screen edges. After the intro, the new-object and video-offer
 * buttons are shown or parked off screen, depending on whether a gift is available and whether
 * AdsManager.FullRewardVideoShowable passes. Start must run first, because it finds every child by
 * name and subscribes the gift-machine handler to the new-object button. The side-button targets
 * come from GameManager's WorldSizeScreen and WorldStartScreen, each 0.2 units inside the edge.
 */
using UnityEngine;
using System.Collections;

public class MainMenuAnim : MonoBehaviour {
	GameObject playBtn;
	GameObject slicedPlayBtn;
	GameObject logo;
	GameObject botonera;
	GameObject charButton;
	GameObject newObjButton;
	GameObject infoButton;
	GameObject videoIncentButton;
	// Use this for initialization
	void Start () {
		playBtn=base.gameObject.transform.FindChild("play").gameObject;
		slicedPlayBtn=playBtn.transform.FindChild("slicedSquare2").gameObject;
		logo=base.gameObject.transform.FindChild("logo").gameObject;
		botonera=base.gameObject.transform.FindChild("botoneraMenuPpal").gameObject;
		charButton=base.gameObject.transform.FindChild("CharactersBtn").gameObject;
		infoButton=base.gameObject.transform.FindChild("GcBtn").gameObject;
		newObjButton=base.gameObject.transform.FindChild("NewObjectBtn").gameObject;
		videoIncentButton=base.gameObject.transform.FindChild("VideoIncentBnt").gameObject;
		newObjButton.GetComponent<buttonActionNonUI>().OnPressButtonEvent+=showGM;
	}
	bool yetAnim;
	/// <summary>
	/// yetAnim is set before the coroutine starts, so the intro plays only on the first call. Later
	/// calls only re-check the two optional buttons.
	/// </summary>
	public void startAnim(){
		UnityEngine.Debug.Log("startAnim");
		if(!yetAnim){
		yetAnim=true;
			StartCoroutine(runAnim());
		}else{
			ActivateNewObjButton();
			ActivateVideoButton();
		}
	}
	Rigidbody2D rb;
	/// <summary>
	/// One hashtable is reused for every tween and cleared before the next tween's keys are added.
	/// </summary>
	IEnumerator runAnim() {
		Hashtable ht=new Hashtable();
		ht=new Hashtable();
		ht.Add("position",new Vector3(-2.6756f,2.83f,0));
		ht.Add("time",0.5f);
		ht.Add("islocal",true);
		ht.Add("easetype",iTween.EaseType.easeInCubic);
		iTween.MoveTo(logo,ht);
		
		ht.Clear();
		ht.Add("position",new Vector3(-3.09f,1.49f,0));
		ht.Add("time",0.7f);
		ht.Add("islocal",true);
		ht.Add("easetype",iTween.EaseType.easeInCubic);
		iTween.MoveTo(botonera,ht);
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.5f);
		ht.Clear();
		ht.Add("position",new Vector3(-2.6756f,-3.37f,0));
		ht.Add("time",1f);
		ht.Add("islocal",true);
		ht.Add("easetype",iTween.EaseType.easeOutCirc);
		iTween.MoveTo(playBtn,ht);
		
		ht.Clear();
		// The characters button goes to the right edge at its current height.
		float finalX=GameManager.instance.WorldSizeScreen.x-0.2f;
		ht.Add("position",new Vector3(finalX,charButton.transform.position.y));
		ht.Add("time",1.2f);
		ht.Add("islocal",false);
		ht.Add("easetype",iTween.EaseType.easeOutCubic);
		iTween.MoveTo(charButton,ht);
		
		ht.Clear();
		finalX=GameManager.instance.WorldStartScreen.x+0.2f;
		// The info button uses the characters button's y, so the two end up level, and the
		// two-argument Vector3 sets z to 0.
		ht.Add("position",new Vector3(finalX,charButton.transform.position.y));
		ht.Add("time",1.2f);
		ht.Add("islocal",false);
		ht.Add("easetype",iTween.EaseType.easeOutCubic);
		iTween.MoveTo(infoButton,ht);
		ActivateNewObjButton();
		ActivateVideoButton();
		yield return new WaitForSeconds(0.5f);
		ht.Clear();
		ht.Add("position",new Vector3(-0.56f,1.25f,0));
		ht.Add("time",0.1f);
		ht.Add("islocal",true);
		iTween.MoveTo(slicedPlayBtn,ht);
		GameManager.instance.soundManager.playClick1();
		
		ht.Clear();
		ht.Add("z",5.5f);
		ht.Add("time",0.1f);
		ht.Add("islocal",true);
		iTween.RotateTo(slicedPlayBtn,ht);
		yetAnim=true;
	}
	/// <summary>
	/// The button is activated before its effect scripts are restarted, because their coroutines
	/// cannot start on an inactive object. The slide runs only when the button is not already at
	/// the right-edge target, so repeated calls do not tween again. Unity's Vector3 comparison
	/// allows a tiny tolerance, and z must be 0 for a match.
	/// </summary>
	public void ActivateNewObjButton(){
		if(GameManager.instance.randomUnlockManager.newObjectAvailable()){
			newObjButton.SetActive(true);
			newObjButton.transform.FindChild("CharIcon").GetComponent<ElectricShake>().restore();
			newObjButton.transform.FindChild("CharIcon").GetComponent<SpriteChanging>().restore();
			newObjButton.transform.GetComponent<ColorChanging>().restore();
			newObjButton.transform.localScale=new Vector3(0.8f,0.8f,1);
			
			float finalX2=GameManager.instance.WorldSizeScreen.x-0.2f;
			if(newObjButton.transform.position!=new Vector3(finalX2,newObjButton.transform.position.y)){
				Hashtable ht=new Hashtable();
				ht.Clear();
				ht.Add("delay",1f);
				ht.Add("position",new Vector3(finalX2,newObjButton.transform.position.y));
				ht.Add("time",1.2f);
				ht.Add("islocal",false);
				ht.Add("easetype",iTween.EaseType.easeOutCubic);
				iTween.MoveTo(newObjButton,ht);
				
			}
		}else{
			// With no gift, the button is parked off screen at local x 3.98 and its effects are
			// stopped before it is disabled.
			newObjButton.transform.localPosition=new Vector3(3.98f,newObjButton.transform.localPosition.y,0);
			newObjButton.transform.FindChild("CharIcon").GetComponent<ElectricShake>().stop();
			newObjButton.transform.FindChild("CharIcon").GetComponent<SpriteChanging>().stop();
			newObjButton.transform.GetComponent<ColorChanging>().stop();
			newObjButton.SetActive(false);
		}
	}
	/// <summary>
	/// Stops the icon's shake and sprite effects, but ColorChanging keeps flashing until
	/// ActivateNewObjButton finds no gift.
	/// </summary>
	void showGM(GameObject g){
		newObjButton.transform.FindChild("CharIcon").GetComponent<ElectricShake>().stop();
		newObjButton.transform.FindChild("CharIcon").GetComponent<SpriteChanging>().stop();
		GameManager.instance.randomUnlockManager.ShowGiftMachine();
	}
	/// <summary>
	/// Slides toward the left edge instead. If no rewarded video qualifies, the button is parked at
	/// local x -8.94.
	/// </summary>
	public void ActivateVideoButton(){
		if(GameManager.instance.adManager.FullRewardVideoShowable()){
			videoIncentButton.SetActive(true);
			videoIncentButton.transform.FindChild("CharIcon").GetComponent<ElectricShake>().restore();
			float finalx=GameManager.instance.WorldStartScreen.x+0.2f;
			
			if(videoIncentButton.transform.position!=new Vector3(finalx,videoIncentButton.transform.position.y)){
				Hashtable ht=new Hashtable();
				ht.Clear();
				ht.Add("delay",1f);
				ht.Add("position",new Vector3(finalx,videoIncentButton.transform.position.y));
				ht.Add("time",1.2f);
				ht.Add("islocal",false);
				ht.Add("easetype",iTween.EaseType.easeOutCubic);
				iTween.MoveTo(videoIncentButton,ht);
			}
		}else{
			videoIncentButton.transform.localPosition=new Vector3(-8.94f,videoIncentButton.transform.localPosition.y,0);
			videoIncentButton.transform.FindChild("CharIcon").GetComponent<ElectricShake>().stop();
			videoIncentButton.SetActive(false);
		}
	}
	/// <summary>
	/// Does what the fail branch of ActivateVideoButton does, without checking ad availability.
	/// </summary>
	public void HideVideoButton(){
		videoIncentButton.transform.localPosition=new Vector3(-8.94f,videoIncentButton.transform.localPosition.y,0);
		videoIncentButton.transform.FindChild("CharIcon").GetComponent<ElectricShake>().stop();
		videoIncentButton.SetActive(false);
	}
}
