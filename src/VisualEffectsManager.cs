/*
 * Runs full-screen visual effects with coroutines timed in real, unscaled seconds: a colored
 * inverter mesh, GUI-drawn overlays (a one-pixel tint and a generated red edge gradient), two blur
 * components on the effects camera, a fading sprite mesh, and a pool of shockwave sprites scaled
 * by iTween. Most effect families have a busy flag: the public start method returns early while it
 * is set, sets it, and starts a coroutine whose end clears it, so a request made during a running
 * effect is dropped rather than queued. Start must run first, because it builds the textures,
 * finds the blur components on the object tagged "EffectsCamera" and fills the shockwave pool.
 * OnGUI reads the overlay flags every frame, so toggling a flag is what shows or hides an overlay.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

public class VisualEffectsManager : MonoBehaviour {

	public GameObject inverterMesh;
	public GameObject textureMesh;
	/// <summary>
	/// Shared by InvertScreenColorsWithColor and pulseInvertedColors, and cleared only at the end
	/// of restoreInvertedColors.
	/// </summary>
	bool isInverting = false;
	// these next flags are for single textures to be rendered. not apply at the same time to avoid overexpossure
	public  GameObject pulseSprite;
	bool isPulsing = false;


	/// <summary>
	/// When set, OnGUI stretches tex over the screen. Four public methods share this flag, so only
	/// one of them runs at a time.
	/// </summary>
	bool isShowingBasicTex = false;
	bool isShowingRegTex = false;
	bool isShowingDeadTex = false;
	bool isGrayScale = false;
	bool isMotionBlur = false;
	bool isBlur = false;
	bool isFastBlur = false;
	bool isSepia = false;

	/// <summary>
	/// Scratch color: the gradient loop writes it per pixel, and the flashlight methods store their
	/// color here for setTexture to upload.
	/// </summary>
	Color textureColor;

	Texture2D tex;
	Texture2D deadTexture;
	/// <summary>
	/// Sized once from the screen at Start, so it does not follow later resolution changes.
	/// </summary>
	Rect screenRect;

	Blur _blur;
	BlurOptimized _fastBlur;
	GameObject[] _shockwaves;

	bool useLowCostGraphics = false;
	bool isFlickingCamera = false;
	bool isShockwaving = false;

	/// <summary>
	/// The gradient coroutine fills deadTexture synchronously, but uploads it with Apply only after
	/// a one-frame yield.
	/// </summary>
	void Start(){
		initTexture ();
		StartCoroutine (generateRadialGradient ());

		GameObject cam = GameObject.FindGameObjectWithTag ("EffectsCamera");
		_blur = cam.GetComponent<Blur> ();
		_fastBlur = cam.GetComponent<BlurOptimized> ();
		initShockwaves ();
		if (!GameManager.instance.isRetina) {
			Debug.Log (Screen.width);
			Debug.Log (Screen.height);
		}
	}

	private GameObject _shocksMainGO;

	#region invert screen colors
	private void setInvertedInZPos(int _z){
		Vector3 _new = inverterMesh.transform.position;
		_new.z = _z;
		inverterMesh.transform.position = _new;
	}

	/// <summary>
	/// Setting sharedMaterial.color changes every renderer that uses that material. A time of -1 or
	/// less starts no restore, so the mesh stays on and later calls are ignored until
	/// RestoreInvertColorsIn runs.
	/// </summary>
	public void InvertScreenColorsWithColor(Color _color,float time,bool zetaZero=false,bool finishing = false){
		if (isInverting == true) {
			return;
		}

		// this zeta zer is for when the inverted mesh and the visual pane are in the same Zeta coordinate, so its to prevent the mesh blocks the effect
		if (zetaZero) {
			setInvertedInZPos(0);
		}

		isInverting = true;
			inverterMesh.GetComponent<MeshRenderer> ().sharedMaterial.color = _color;

		inverterMesh.SetActive (true);
		if(time>-1){
			StartCoroutine (restoreInvertedColors (time, finishing));
		}
	}

	/// <summary>
	/// Does not check isInverting, so a second call starts a second restore alongside any running
	/// one.
	/// </summary>
	public void RestoreInvertColorsIn(float _time,bool _finishing=false){
		StartCoroutine (restoreInvertedColors (_time,_finishing));
	}

	/// <summary>
	/// With finishing set and _t of 2 or more, it waits _t - 2 seconds. It then makes 40 steps of
	/// 0.05 s, each multiplying y scale by 0.9, ending near 0.9^40 ≈ 1.5% of the start. For
	/// example, _t = 5 gives a 3 s wait and a 2 s squash. It then resets z to 1, hides the mesh and
	/// restores the captured scale.
	/// </summary>
	IEnumerator restoreInvertedColors(float _t,bool _f){
		Vector3 _initScale = inverterMesh.transform.localScale;
		if (_f==true && _t >= 2) {
			
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (_t - 2));

			bool _inv = false;
			for (int i = 0; i < 40; i++) {
				Vector3 _scale = inverterMesh.transform.localScale;
				_scale.y *= 0.9f;
				inverterMesh.transform.localScale = _scale;

				yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (0.05f));
				
			}

		} else {
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (_t));
		}
		setInvertedInZPos (1);
		inverterMesh.SetActive (false);
		inverterMesh.transform.localScale = _initScale;

		isInverting = false;
	}
	#endregion

	public void pulseInvertedColors(Color _color, float delayPulse, int pulses,bool zetaZero=false){
		if (isInverting == true) {
			return;
		}

		if (zetaZero) {
			setInvertedInZPos(0);
		}

		isInverting = true;

		inverterMesh.GetComponent<MeshRenderer> ().sharedMaterial.color = _color;

		inverterMesh.SetActive (true);
		StartCoroutine (runningPulses (_color, delayPulse, pulses));
	}

	/// <summary>
	/// For odd i, i * 0.5 ends in .5 and never equals an integer, so even cycles show _c and odd
	/// cycles show black. For example, 4 cycles give color, black, color, black, each lasting
	/// _delay, then a restore with no wait.
	/// </summary>
	IEnumerator runningPulses(Color _c, float _delay, int _cycles){
		MeshRenderer _m = inverterMesh.GetComponent<MeshRenderer> ();
		for (int i = 0; i < _cycles; i++) {
			if (i * 0.5f == Mathf.RoundToInt (i * 0.5f)) {
				_m.sharedMaterial.color = _c;
			} else {
				_m.sharedMaterial.color = Color.black;
			}
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (_delay));
		}
		StartCoroutine (restoreInvertedColors (0, false));
	}

	#region select textures
	/// <summary>
	/// Builds a red texture whose alpha falls by 2 / width per pixel left of the centre band and
	/// rises right of it, with 60 pixels either side of centre unchanged. alphaC is never reset, so
	/// each row starts from the value where the previous row ended. At width 800 the step is
	/// 0.0025: 340 pixels take alpha from 1 to 0.15, it holds through the band, then climbs back to
	/// about 1.
	/// </summary>
	IEnumerator generateRadialGradient(){
		deadTexture = new Texture2D (Screen.width, Screen.height);
		float alphaC = 1;
		float amountX = 1.0f / (Screen.width * 0.5f);
		float amountY = 1.0f / (Screen.height * 0.5f);
		float qualityX = Screen.width;
		float qualityY = Screen.height;

		for (int i = 0; i < qualityY; i++) {
			for (int j = 0; j < qualityX; j++) {
				if (j < qualityX * 0.5f - 60) {
					alphaC -= amountX;
				} else if (j > qualityX * 0.5f + 60) {
					alphaC += amountX;
				}

				if (alphaC < 0) {
					alphaC = 0;
				}
				if (alphaC > 1) {
					alphaC =1;
				}
				textureColor = new Color (1, 0, 0, alphaC);
				deadTexture.SetPixel (j, i, textureColor);
			}
		}

		yield return null;

		deadTexture.Apply ();
	}

	/// <summary>
	/// A 1x1 texture that GUI.DrawTexture stretches over screenRect; it starts as 80% opaque black.
	/// </summary>
	void initTexture(){
		tex = new Texture2D (1, 1);
		textureColor = new Color (0f, 0f, 0f, 0.8f);
		tex.SetPixel (0, 0, textureColor);

		tex.Apply ();

		screenRect = new Rect (0, 0, Screen.width, Screen.height);
	}

	/// <summary>
	/// Changes to SetPixel only reach the GPU after Apply, so every color change goes through here.
	/// </summary>
	void setTexture(){
		tex.SetPixel (0, 0, textureColor);
		tex.Apply ();
	}


	/// <summary>
	/// The dead texture is drawn second, so it appears above the tint.
	/// </summary>
	void OnGUI(){
		if (isShowingBasicTex == true) {
			GUI.DrawTexture (screenRect, tex);
		}

		if (isShowingDeadTex == true) {
			GUI.DrawTexture (screenRect, deadTexture);
		}
	}

	/// <summary>
	/// Clears the flag after the wait without checking it, and can end any of the four basic
	/// overlays.
	/// </summary>
	public void RestoreScreenTextureIn(float _time){
		StartCoroutine (restoreTexture (_time));
	}

	IEnumerator restoreTexture(float _t){
		yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (_t));
		isShowingBasicTex = false;
	}

	IEnumerator restoreDeadTexture(float _t){
		yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (_t));
		isShowingDeadTex = false;
	}

	public void showStaticFlashlight(Color _color, float _time){
		if (isShowingBasicTex == true) {
			return;
		}
		isShowingBasicTex = true;
		textureColor = _color;
		setTexture ();
		// A positive time clears the flag after that many seconds; any other time keeps it shown.
		if (_time > 0) {
			RestoreScreenTextureIn (_time);
		}
	}

	public void showFlashlight(Color _color,float _time){
		if (isShowingBasicTex == true) {
			return;
		}

		isShowingBasicTex = true;
		textureColor = _color;
		StartCoroutine (runningFlashlight (_color, _time));
	}

	/// <summary>
	/// Example: alpha 0.8 and _t = 2 give 0.4 per second, so the overlay is gone after about 2 s
	/// whatever the frame rate.
	/// </summary>
	IEnumerator runningFlashlight(Color _c, float _t){
		float initAlpha = _c.a;
		// Alpha falls by initAlpha every _t seconds of real time, whatever the frame rate.
		float deltaAlpha = initAlpha / _t;

		while (true) {
			yield return new WaitForEndOfFrame ();
			_c.a -= deltaAlpha * Time.unscaledDeltaTime;
			textureColor = _c;
			setTexture ();

			// break condition
			if(_c.a<=0){
				isShowingBasicTex = false;
				Debug.Log ("termino");
				yield break;
			}

		}
	}

	public void pulseFlashlight(Color _color, float _delay, int _cycles){
		if (isShowingBasicTex == true) {
			return;
		}
		isShowingBasicTex = true;
		textureColor = _color;
		setTexture ();
		StartCoroutine (pulsingFlashlight (_delay, _cycles));
	}

	/// <summary>
	/// The flag is already true on entry, so the first toggle hides the overlay. For example, 3
	/// cycles give off, on, off, each lasting _d, and the flag ends false.
	/// </summary>
	IEnumerator pulsingFlashlight(float _d, int _cy){
		for (int i = 0; i < _cy; i++) {
			isShowingBasicTex = (isShowingBasicTex == true) ? false : true;
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (_d));
		}
		isShowingBasicTex = false;
	}

	public void tintScreenWithColor(Color _color,float _duration){
		if (isShowingBasicTex == true) {
			return;
		}
		isShowingBasicTex = true;
		textureColor = _color;
		setTexture ();
		StartCoroutine (tintWithDuration (_duration));
	}

	/// <summary>
	/// Holds the tint for _d real seconds, then hides it.
	/// </summary>
	IEnumerator tintWithDuration(float _d){
		yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (_d));
		isShowingBasicTex = false;
	}

	public void showDeadTexture(float _duration){
		if (isShowingDeadTex == true) {
			return;
		}
		isShowingDeadTex = true;
		StartCoroutine (deadWithDuration (_duration));
	}

	IEnumerator deadWithDuration(float _d){
		yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (_d));
		isShowingDeadTex = false;
	}

	public void pulseDeadTex(float _delay, int _cycles){
		if (isShowingDeadTex == true) {
			return;
		}

		isShowingDeadTex = true;
		StartCoroutine (pulsingDeadTex (_delay, _cycles));
	}

	/// <summary>
	/// Each cycle waits 0.005 s less, so the flicker speeds up: _d = 0.1 over 4 cycles waits 0.095,
	/// 0.09, 0.085, 0.08. After the cycles, the texture stays solid for 1.3 s and then hides.
	/// </summary>
	IEnumerator pulsingDeadTex(float _d, int _cy){
		float delay = _d;
		for (int i = 0; i < _cy; i++) {
			delay -= 0.005f;
			isShowingDeadTex = (isShowingDeadTex == true) ? false : true;
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (delay));
		}
		isShowingDeadTex = true;
		yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (1.3f));
		isShowingDeadTex = false;
	}

	#endregion

	#region FAST BLUR 
	public void showFastBlur(float withDuration, int downsample=0,float blurSize=10,int blurIterations=1,float delay=0){
		if (isFastBlur == true) {
			return;
		}
		isFastBlur = true;
		StartCoroutine (fastBlurEffect (withDuration,downsample,blurSize,blurIterations,delay));
	}

	/// <summary>
	/// The optional start delay uses WaitForSeconds, so it follows scaled time, unlike the other
	/// waits here.
	/// </summary>
	IEnumerator fastBlurEffect(float _d,int _downsample, float _bSize, int _blurIter, float _w){
		if (_w > 0) {
			yield return new WaitForSeconds (_w);
		}
		_fastBlur.downsample = _downsample;
		_fastBlur.blurSize = _bSize;
		_fastBlur.enabled = true;
		_fastBlur.blurIterations = _blurIter;
		// Ramps blurSize by 2 every 0.05 s. With the default size of 10, the loop runs 5 times,
		// giving 3, 5, 7, 9 and 11. A _d of 0 or less leaves the blur on until RestoreFastBlur is
		// called.
		int _size = 1;
		for (int i = 0; i < (int)_bSize; i += 2) {
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (0.05f));
			_size += 2;
			_fastBlur.blurSize = _size;
		}
		if (_d > 0) {
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (_d));
			RestoreFastBlur ();
		}
	}




	public void RestoreFastBlur(){
		StartCoroutine (restoreFastBlurEnum());
	}

	/// <summary>
	/// Steps the size down by 2 every 0.01 s, for example from 11 through 9, 7, 5, 3, 1, -1. It
	/// then disables the component and only then clears isFastBlur.
	/// </summary>
	IEnumerator restoreFastBlurEnum(){
		int _bSize = (int)_fastBlur.blurSize;
		for (int i = _bSize; i > 0; i -= 2) {
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (0.01f));
			_bSize -= 2;
			_fastBlur.blurSize = _bSize;
		}

		_fastBlur.enabled = false;

		isFastBlur = false;
	}


	#endregion

	#region blur

	public void showBlur(float withDuration, int blurIterations = 10 , float spread = 1.0f,float delay=0){
		if (isBlur == true) {
			return;
		}

		isBlur = true;
		StartCoroutine (blurEffect (withDuration, blurIterations, spread,delay));
	}

	/// <summary>
	/// Iterations start at 0 and rise by 2 every 0.05 s, so the default 10 gives 2, 4, 6, 8, 10.
	/// The restore steps back down in the same way before disabling.
	/// </summary>
	IEnumerator blurEffect(float _d,int _blurIter,float _spread,float _w){
		if (_w > 0) {
			yield return new WaitForSeconds (_w);
		}
		_blur.blurSpread = _spread;
		_blur.enabled = true;
		int _auxIter = 0;
		_blur.iterations = _auxIter;

		for (int i = 0; i < _blurIter; i += 2) {
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (0.05f));
			_auxIter += 2;
			_blur.iterations = _auxIter;
		}

		if (_d > 0) {
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (_d));
			RestoreBlur ();
		}
	}

	public void RestoreBlur(){
		StartCoroutine (restoreBlurEnum());
	}

	IEnumerator restoreBlurEnum(){
		int _auxIter = _blur.iterations;
		for (int i = _auxIter; i > 0; i -= 2) {
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (0.01f));
			_auxIter -= 2;
			_blur.iterations = _auxIter;
		}

		_blur.enabled = false;

		isBlur = false;
	}
	#endregion

	#region texture mesh functions
	public void ShowRegularTextureWithColor(Color _color, float _duration){
		if (isShowingRegTex == true) {
			return;
		}
		isShowingRegTex = true;
		StartCoroutine (showTextureRoutine (_color, _duration));
	}

	/// <summary>
	/// Acts only while the texture is showing, so calling it when nothing is shown does nothing.
	/// </summary>
	public void RestoreRegularTexture(float time = 0f){
		if (isShowingRegTex == true) {
			StartCoroutine (restoreTextMeshInTime (time));
		}
	}

	/// <summary>
	/// The fade-in is started without waiting for it. A d above -1 hides the mesh after d seconds,
	/// followed by 1 more second and the fade-out. A d of -1 or less keeps it shown until
	/// RestoreRegularTexture is called.
	/// </summary>
	IEnumerator showTextureRoutine(Color c, float d){
		textureMesh.SetActive (true);
		// Fades the sprite in over 3 seconds of real time.
		StartCoroutine (animTextureMeshWithDuration (c, 3.0f, true));
		if (d > -1) {
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (d));
			StartCoroutine (restoreTextMeshInTime (1));
		}
	}

	/// <summary>
	/// Only the alpha of _c is used, and the RGB stays the material's. When growing, alpha rises
	/// from 0 to _c.a at _c.a / _t per second, so alpha 1 over 3 s gains about 0.33 per second.
	/// </summary>
	IEnumerator animTextureMeshWithDuration(Color _c, float _t, bool _grow){
		float initAlpha = 0;
		float endAlpha = _c.a;
		float deltaAlpha = Mathf.Abs (_c.a) / _t;
		Color _newColor = textureMesh.GetComponent<SpriteRenderer> ().sharedMaterial.color;
		if (_grow) {
			_newColor.a = initAlpha;
		} else {
			_newColor.a = endAlpha;
		}
		while (true) {
			yield return new WaitForEndOfFrame ();
			Debug.Log (_newColor.a);
			if (_grow) {
				_newColor.a += deltaAlpha * Time.unscaledDeltaTime;

				if (_newColor.a >= endAlpha) {
					textureMesh.GetComponent<SpriteRenderer> ().sharedMaterial.color = _newColor;
					yield break;
				}
			} else {
				_newColor.a -= deltaAlpha * Time.unscaledDeltaTime;

				if (_newColor.a <= -2000) {
					_newColor.a = 0;
					textureMesh.GetComponent<SpriteRenderer> ().sharedMaterial.color = _newColor;
					yield break;
				}
			}
			textureMesh.GetComponent<SpriteRenderer> ().sharedMaterial.color = _newColor;
		}
	}

	/// <summary>
	/// Removes 10% of the starting alpha every 0.01 s for (int)(alpha * 10) steps. Alpha 1 reaches
	/// 0 in 10 steps. Alpha 0.55 takes 5 steps and stops at 0.275, and below 0.1 there are no
	/// steps. The mesh is then deactivated whatever alpha remains.
	/// </summary>
	IEnumerator restoreTextMeshInTime(float _t){
		yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (_t));
		Color c = textureMesh.GetComponent<SpriteRenderer> ().sharedMaterial.color;
		float delta = c.a * 0.1f;
		for (int i = (int)(c.a * 10); i > 0; i--) {
			yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds (0.01f));
			c.a -= delta;
			textureMesh.GetComponent<SpriteRenderer> ().sharedMaterial.color = c;
		}

		isShowingRegTex = false;
		textureMesh.SetActive (false);
		yield return null;
	}

	#endregion

	#region shockwaves

	/// <summary>
	/// Slot 0 is pulseSprite itself and slots 1 to 7 are clones, all parented under one new root
	/// and starting inactive.
	/// </summary>
	void initShockwaves(){
		_shocksMainGO = new GameObject ("_shocksMainGO");
		_shockwaves = new GameObject[8];

		_shockwaves [0] = pulseSprite;
		_shockwaves [0].transform.parent = _shocksMainGO.transform;
		_shockwaves [0].SetActive (false);
		for (int i = 1; i < _shockwaves.Length; i++) {
			_shockwaves [i] = GameObject.Instantiate (pulseSprite);
			_shockwaves [i].transform.parent = _shocksMainGO.transform;
			_shockwaves [i].SetActive (false);
		}
	} 

	#region run a shockwave at a given position

	/// <summary>
	/// Runs a shockwave at a given position
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="rings">Rings.</param>
	/// <param name="speed">Speed.</param>
	/// <param name="color">Color.</param>
	public void startShockwaveAt(Vector3 pos, int rings, float speed, Color color, float delayBetweenRings=0){
		StartCoroutine (runShockwave(pos,rings,speed,color,delayBetweenRings));
	}

	/// <summary>
	/// Runs the shockwave.
	/// </summary>
	/// <returns>The shockwave.</returns>
	/// <param name="_p">Position</param>
	/// <param name="_rg">Shockrings</param>
	/// <param name="_speed">Speed</param>
	/// <param name="_c">Color</param>
	IEnumerator runShockwave(Vector3 _p, int _rg, float _speed, Color _c, float _delayBetweenRings=0){
		// Scans slots 1 to 7, so slot 0 is never used, and starts a ring on each inactive slot
		// until _rg rings have started. Any _rg of 1 or less still gives one ring when a slot is
		// free. With fewer free slots than _rg, fewer rings appear. The delay applies only before
		// the second and later rings.
		int _rings = 0;
		for (int i = 1; i < _shockwaves.Length; i++) {
			Hashtable ht = new Hashtable ();
			Vector3 _auxP = _p;
			// The integer Random.Range excludes its maximum, so the z rotation falls between 0 and
			// 258.
			Vector3 _auxR = new Vector3(0,0,Random.Range(0,259));
			if (_shockwaves [i].activeSelf == false) {

				if (_rings > 0  && _delayBetweenRings>0) {
					yield return StartCoroutine(MonoBehaviorExt.WaitForRealSeconds(_delayBetweenRings));
				}

				_auxP.x = _p.x + Random.Range (-0.2f, 0.2f);
				_auxP.y = _p.y + Random.Range (-0.2f, 0.2f);
				_auxP.z = 0;

				_shockwaves [i].transform.position = _auxP;
				_shockwaves [i].transform.localEulerAngles = _auxR;
				_shockwaves [i].GetComponent<SpriteRenderer> ().color = _c;
				_shockwaves [i].SetActive (true);
				ht.Clear ();
				ht.Add ("scale", new Vector3 (4, 4, 1));
				ht.Add ("time", _speed);
				ht.Add ("islocal", true);
				iTween.ScaleTo (_shockwaves [i], ht);
				// The slot stays active for the tween time plus the ring delay, which keeps the
				// next scan from reusing it mid-animation.
				StartCoroutine (restoreShock(_shockwaves[i],_speed+_delayBetweenRings));

				if (_rings >= _rg -1) {
					_rings *= 0;
					break;
				} else {
					_rings += 1;
				}
			}
		}
	}

	/// <summary>
	/// Resetting the scale to one lets the next ScaleTo grow the pooled sprite from its base size
	/// again.
	/// </summary>
	IEnumerator restoreShock(GameObject _s, float _t){

		yield return StartCoroutine (MonoBehaviorExt.WaitForRealSeconds ( _t));
		iTween.Stop (_s);
		_s.SetActive (false);
		_s.transform.localScale = Vector3.one;
	}
	#endregion

	#endregion
}
