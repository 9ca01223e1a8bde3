/*
 * Draws a one-pixel texture over the whole screen in OnGUI and fades it from white to black, one
 * small color step per frame, logging how long the fade took. showBlackScreen can also tween the
 * overlay's alpha from 0 to 1 over 0.7 seconds, while the fade loop keeps changing the color.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
public class FadeScreenColor : MonoBehaviour {
	float t=100;
	Texture2D tex;
	Color initColor;
	Color finalColor;
	Color deltaColor;
	Rect rect;
	Stopwatch st;

	// Use this for initialization
	IEnumerator Start () {
		yield return null;
		initColor=new Color(1, 1, 1, 1);
		finalColor=new Color(0, 0, 0, 1);
		// Sets the number of steps. Example: a target frame rate of 60 gives 6000 steps. With
		// Unity's default of -1, the product is -100 and Abs makes it 100.
		t*=Application.targetFrameRate;
		t=Mathf.Abs(t);
		Debug.Log(t);
		// Each step moves red, green and blue by -1/t; alpha starts and ends at 1, so its step is
		// 0.
		deltaColor=new Color((finalColor.r-initColor.r)/t,(finalColor.g-initColor.g)/t,(finalColor.b-initColor.b)/t,(finalColor.a-initColor.a)/t);
		
		rect=new Rect(0,0,Screen.width,Screen.height);
		
		tex = new Texture2D(1, 1);
		tex.SetPixel(0, 0, initColor);
		tex.Apply();
		Debug.Log(deltaColor);
		st=new Stopwatch();
		st.Start();
		StartCoroutine(LoopUpdate());
	}
	public void showBlackScreen(){
		Hashtable ht= new Hashtable();
		ht.Add("from",0f);
		ht.Add("to",1f);
		ht.Add("time",0.7f);
		ht.Add("onupdate","callBackColor");
		ht.Add("onupdatetarget",this.gameObject);
		iTween.ValueTo(this.gameObject,ht);
	}
	/// <summary>
	/// Only alpha changes here; the RGB values set by the fade loop are kept.
	/// </summary>
	public void callBackColor(float value){
		Color tmpColor= initColor;
		tmpColor.a=value;
		initColor=tmpColor;
		tex.SetPixel(0, 0, initColor);
		tex.Apply();
	}
	IEnumerator LoopUpdate(){
		while(true){

		// Stops once the red channel has reached the final value.
		if(initColor.r<=finalColor.r){
				st.Stop();
				
				Debug.Log("stop :"+st.ElapsedMilliseconds.ToString());
				yield break;
		}
		initColor=ColorAdd(initColor,deltaColor);
		tex.SetPixel(0, 0, initColor);
		tex.Apply();
		Debug.Log(initColor+"   init");
		Debug.Log(finalColor +"    finish");
		yield return new WaitForEndOfFrame();
		}
		
	}
	private void OnGUI(){

		GUI.DrawTexture(rect,tex);

	}
	/// <summary>
	/// In the default unchecked context, byte sums wrap around, so 200 + 100 becomes 44.
	/// </summary>
	Color32 color32Add (Color32 color,Color32 colorToAdd){
		return new Color32(
			(byte)(color.r+colorToAdd.r ),
			(byte)(color.g+colorToAdd.g),
			(byte)(color.b+colorToAdd.b ),
			(byte)(color.a+colorToAdd.a));

	}
	Color ColorAdd (Color c1,Color c2){
		return new Color(c1.r+c2.r,c1.g+c2.g,c1.b+c2.b,c1.a+c2.a);
		
	}
}
