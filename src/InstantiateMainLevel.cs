/*
 * Instantiates the mainLevel prefab one second after this component starts.
 */
using System.Collections;
using UnityEngine;

public class InstantiateMainLevel : MonoBehaviour {

	public GameObject mainLevel;

	IEnumerator Start () {

		yield return new WaitForSeconds(1f);
		GameObject gm = Instantiate(mainLevel);

	}
}
