/*
 * Pools particle effects. Start instantiates particlesSystemCount inactive copies each of the red,
 * green, orange, yellow and simple systems under one "allParticles" object, plus a single black
 * system. Each colour's Play method takes the first inactive copy, activates and plays it at the
 * target's position, and starts restoreGO, which deactivates it after half a second and so returns
 * it to the pool. When every copy of a colour is busy the request plays nothing, so
 * particlesSystemCount caps how many bursts of one colour overlap. The black system and the papers
 * effect are single instances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ParticleManager : MonoBehaviour {
    
	public GameObject RedParticleSystem;
	public GameObject GreenParticleSystem;
	public GameObject BlueParticleSystem;
    public GameObject WhiteParticleSystem;
	public GameObject OrangeParticleSystem;
	public GameObject YellowParticleSystem;
	public GameObject BlackParticlesSimple;
	public GameObject SimplePS;
    public GameObject papers;

    /// <summary>
    /// Read in Start to size the pools and used as the loop bound in every Play method, so it has
    /// to stay unchanged after Start.
    /// </summary>
    public int particlesSystemCount = 3;

    private GameObject[] redJuiceParticle;
    private GameObject[] greenJuiceParticle;
    private GameObject[] blueJuiceParticle;
    private GameObject[] whiteJuiceParticle;
	private GameObject[] orangeJuiceParticle;
	private GameObject[] yellowJuiceParticle;
	private GameObject blackParticle;
	private GameObject[] _simplePSs;
		
    private GameObject allParticles;
    
	void Start () {

		allParticles = new GameObject("allParticles");

        redJuiceParticle = new GameObject[particlesSystemCount];
        greenJuiceParticle = new GameObject[particlesSystemCount];
		orangeJuiceParticle = new GameObject[particlesSystemCount];
		yellowJuiceParticle = new GameObject[particlesSystemCount];
		_simplePSs = new GameObject[particlesSystemCount];

		// This placeholder is destroyed and replaced at the end of Start by the instantiated black
		// system.
		blackParticle = new GameObject();
		
        for(int i = 0; i<particlesSystemCount; i++){

            redJuiceParticle[i] = Instantiate(RedParticleSystem);
            redJuiceParticle[i].SetActive(false);
            redJuiceParticle[i].transform.parent = allParticles.transform;

            greenJuiceParticle[i] = Instantiate(GreenParticleSystem);
            greenJuiceParticle[i].SetActive(false);
            greenJuiceParticle[i].transform.parent = allParticles.transform;
			           
			orangeJuiceParticle[i] = Instantiate(OrangeParticleSystem);
			orangeJuiceParticle[i].SetActive(false);
			orangeJuiceParticle[i].transform.parent = allParticles.transform;

			yellowJuiceParticle[i] = Instantiate(YellowParticleSystem);
			yellowJuiceParticle[i].SetActive(false);
			yellowJuiceParticle[i].transform.parent = allParticles.transform;

			_simplePSs[i] = Instantiate(SimplePS);
			_simplePSs[i].SetActive(false);
			_simplePSs[i].transform.parent = allParticles.transform;
			
			
		}
		
		Destroy(blackParticle);
		blackParticle = Instantiate(BlackParticlesSimple);
			
	}

    /// <summary>
    /// The colour is set per call, so one pool serves any tint. The burst is placed at the given
    /// object's current position once and does not follow it afterwards.
    /// </summary>
    public void PlaySimplePSWithColor(Color _c , GameObject _andFollowGameObject){

        for(int i = 0; i<particlesSystemCount; i++){

            // check if PS is free
            if(!_simplePSs[i].activeSelf){
                ParticleSystem _rp = _simplePSs[i].GetComponent<ParticleSystem>();
                _rp.startColor = _c;
                _simplePSs[i].SetActive(true);
                _rp.Play();

                _simplePSs[i].transform.position = _andFollowGameObject.transform.position;
                StartCoroutine(restoreGO(_simplePSs[i]));
                break;
            }

        }

    }

	/// <summary>
	/// Uses the same first-free search with the prefab's own colour. For example, with a count of 3
	/// and two red bursts still running, a third call takes index 2, and a fourth call within half
	/// a second plays nothing.
	/// </summary>
	public void PlayRedParticleFollowing(GameObject g){

        for(int i = 0; i<particlesSystemCount; i++){

            // check if redPS is free
            if(!redJuiceParticle[i].activeSelf){
                redJuiceParticle[i].SetActive(true);
                ParticleSystem _rp = redJuiceParticle[i].GetComponent<ParticleSystem>();
                _rp.Play();

                redJuiceParticle[i].transform.position = g.transform.position;
                StartCoroutine(restoreGO(redJuiceParticle[i]));
                break;
            }

        }
	
	}
	
	public void PlayGreenParticleFollowing(GameObject g){

        for(int i = 0; i<particlesSystemCount; i++){

            // check if greenPS is free
            if(!greenJuiceParticle[i].activeSelf){
                greenJuiceParticle[i].SetActive(true);
                ParticleSystem _rp = greenJuiceParticle[i].GetComponent<ParticleSystem>();
                _rp.Play();

                greenJuiceParticle[i].transform.position = g.transform.position;
                StartCoroutine(restoreGO(greenJuiceParticle[i]));
                break;
            }

        }
	}
	
	public void PlayOrangeParticleFollowing(GameObject g){
		
		for(int i = 0; i<particlesSystemCount; i++){
			
			// check if orangePS is free
			if(!orangeJuiceParticle[i].activeSelf){
				orangeJuiceParticle[i].SetActive(true);
				ParticleSystem _rp = orangeJuiceParticle[i].GetComponent<ParticleSystem>();
				_rp.Play();
				
				orangeJuiceParticle[i].transform.position = g.transform.position;
				StartCoroutine(restoreGO(orangeJuiceParticle[i]));
				break;
			}
			
		}
	}
	
	public void PlayYellowParticleFollowing(GameObject g){
		
		for(int i = 0; i<particlesSystemCount; i++){
			
			// check if yellowPS is free
			if(!yellowJuiceParticle[i].activeSelf){
				yellowJuiceParticle[i].SetActive(true);
				ParticleSystem _rp = yellowJuiceParticle[i].GetComponent<ParticleSystem>();
				_rp.Play();
				
				yellowJuiceParticle[i].transform.position = g.transform.position;
				StartCoroutine(restoreGO(yellowJuiceParticle[i]));
				break;
			}
			
		}
	}
	
	public void PlayBlackParticleFollowing(GameObject g){
		
		// Black is the default tint.
		PlayBlackParticleFollowing(g, Color.black);
	}
	
	/// <summary>
	/// Not pooled: the one black system is recoloured, restarted and moved on every call, even
	/// while it is still playing.
	/// </summary>
	public void PlayBlackParticleFollowing(GameObject g, Color withColor){
		
		blackParticle.SetActive(true);
		ParticleSystem _bp = blackParticle.GetComponent<ParticleSystem>();

		_bp.startColor = withColor;

		_bp.Play();
		
		blackParticle.transform.position = g.transform.position;
		StartCoroutine(restoreGO(blackParticle));
		
	}
	
	
	/// <summary>
	/// Deactivating marks the instance free again after the delay: 0.5 seconds by default, and 2
	/// seconds for papers.
	/// </summary>
	IEnumerator restoreGO(GameObject go, float time = 0.5f){
		yield return new WaitForSeconds(time);
		go.SetActive(false);
	}
	
	/// <summary>
	/// Moves particle to parent's position at the end of every frame and logs each pass. Once
	/// parent is destroyed, Unity's object test turns false, so the particle is hidden and the loop
	/// ends.
	/// </summary>
	IEnumerator FollowGOLoop(GameObject particle, GameObject parent){
		
		while(true){
			
			Debug.Log("Coroutine");
			
			if(parent){
				particle.transform.position = parent.transform.position;
			}else{
				particle.SetActive(false);
				break;
			}
			
			yield return new WaitForEndOfFrame();
		}
	}



    /// <summary>
    /// Ignored while papers is still active, so only one papers burst plays at a time, and the
    /// effect becomes available again 2 seconds after it starts.
    /// </summary>
    public void playPapers(Vector3 inPos){
        if(!papers.activeSelf){
            papers.SetActive(true);
            papers.transform.position = inPos;
            papers.GetComponent<ParticleSystem>().Play();
            StartCoroutine(restoreGO(papers, 2));
        }
    }

}
