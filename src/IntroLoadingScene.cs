/*
 * Runs a loading splash. After a one-second wait it starts loading build scene 1 in the background
 * with activation held back, and polls each frame until progress reaches 0.9, where Unity holds a
 * load whose activation is blocked. It then waits one more second and lets the scene activate.
 */
using UnityEngine;
using System.Collections;

public class IntroLoadingScene : MonoBehaviour {

	bool loading;
	AsyncOperation asyncOp;
	
	bool isLoaded;
	
	IEnumerator Start () {
        yield return new WaitForSeconds(1f);
		CheckAndShowLevel();

		yield return null;
	}
	
    void CheckAndShowLevel()
    {
        asyncOp = Application.LoadLevelAsync(1);
        asyncOp.allowSceneActivation = false;
        StartCoroutine(levelIsReady());
    }
	
    IEnumerator levelIsReady()
    {
        while(!isLoaded){
            Debug.Log(asyncOp.progress);
            if(asyncOp.progress >= 0.9f){
            	isLoaded = true;
                StartCoroutine(switchToAnotherScene());
                yield return null;
            }
            yield return null;
        }
    }

	IEnumerator switchToAnotherScene()
	{
		yield return new WaitForSeconds(1f);
		asyncOp.allowSceneActivation = true;
	}
	

}
