using UnityEngine;

public class screenshot : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {


		// GetKey fires every frame while held, so holding space writes one capture per frame.
		if(Input.GetKey(KeyCode.Space))
		{
			Application.CaptureScreenshot("shot_" + Time.time + ".png", 1);
		}
	}
}
