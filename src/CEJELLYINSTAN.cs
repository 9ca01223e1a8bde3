/*
 * Creates four inactive copies of the jelly prefab in a row starting at x=-3, 1.1 units apart (-3,
 * -1.9, -0.8, 0.3), and in each physics step activates only the fourth with a small upward push
 * whenever it is inactive.
 */
using UnityEngine;

public class CEJELLYINSTAN : MonoBehaviour {

	public GameObject jelly;
	GameObject[] _jells;
	void Start () {
		_jells=new GameObject[4];
		for(int i=0;i<4;i++){
			_jells[i]=Instantiate(jelly);
			_jells[i].transform.position=new Vector3(-3+(i*1.1f),0,0);
			_jells[i].SetActive(false);
		}
	}
	void FixedUpdate(){
		if(_jells[3] && !_jells[3].activeSelf){
			_jells[3].GetComponent<Rigidbody2D>().AddForce(new Vector2(0,2));
			_jells[3].SetActive(true);
		}
	}

}
