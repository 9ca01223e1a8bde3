/*
 * Colours the "btn" child sprite of every object tagged Live according to setLive's value. With 0
 * all stay blue, 1 turns only Live3 red, 2 turns all but Live1 red, and 3 turns all red; any other
 * value changes nothing.
 */
using UnityEngine;

public class LivesManagerUI : MonoBehaviour
{
    private GameObject[] livesGO;

    void Awake(){
		// Tagged objects are collected once in Awake, so objects created later are never
		// recoloured.
		livesGO = GameObject.FindGameObjectsWithTag("Live");
    }

    public void setLive(int value)
    {
        foreach (GameObject lives in livesGO)
        {
            SpriteRenderer _noLive = lives.transform.FindChild("btn").GetComponent<SpriteRenderer>();
			
			if (value == 1)
			{
					if (lives.name == "Live1" || lives.name == "Live2") {
						_noLive.color = new Color (0.2078431f,0.6196079f,0.8f,1f);;
					}

					if (lives.name == "Live3") {
						_noLive.color = new Color (1f, 0f, 0f, 1f);;
					}
			}
			else
				if(value == 2){
				if (lives.name == "Live1") {
						_noLive.color = new Color (0.2078431f,0.6196079f,0.8f,1f);;
					}else{
						_noLive.color = new Color (1f, 0f, 0f, 1f);;
					}
				}else
					if(value == 3){
						_noLive.color = new Color (1f, 0f, 0f, 1f);;
					}else
					if(value == 0){
						_noLive.color = new Color (0.2078431f,0.6196079f,0.8f,1f);;
					}
						
		}
	}
}
