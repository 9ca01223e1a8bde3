using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SmartLocalization;

/// <summary>
/// Drives the stats screen: best score, sliding log banners and the side buttons, plus cumulative
/// stats in PlayerPrefs.
/// </summary>
public class StatsManager : MonoBehaviour {

	[HideInInspector]
	public GameObject statsMenu;
	public GameObject noadsBtn, shareBtn, homeBtn, charButton;
	public TextMesh title;

	private float homeBtnInitXpos, charButtonInitXpos;

	private GameObject newRecord;
	private GameObject _recordgameObject;
	private TextMesh _recordText;
	private TextMesh _slicesText;
	private TextMesh _perfectsText;
	private TextMesh _earlysText;
	private TextMesh _losesText;
	private TextMesh _blacksText;
	private bool lastScoreWasRecord;


	byte[] fileData;
	Texture2D tex;

	[Header("LogBanner setup")]
	public GameObject logBannerPref;
	// Cantidad de log banners a desplegar
	public	int	logCount;
	// Iconos para el log banner
	[Header("Icons")]
	public Sprite _icon0;
	public Sprite _icon1;
	public Sprite _icon2;
	public Sprite _icon3;

	// Almacenará las instancias de log banners
	GameObject[] _logBanners;
	// El ultimo elemento de log banner se quedará fijo dónde
	// el usuario le deje, pero el primero sera el primero y 
	// el resto se movera en consecuencia
	float endXPos = 0;
	public	float offsetY =2f;



	void Start () {

		statsMenu = GameObject.FindGameObjectWithTag ("UI_StatsMenu");

		newRecord = statsMenu.transform.FindChild ("newRecord_label").gameObject	;

		// Compartir - logros - no_ads
		shareBtn.GetComponent<buttonActionNonUI>().OnPressButtonEvent += sharePress;
		noadsBtn.GetComponent<buttonActionNonUI>().OnPressButtonEvent += noAdsPress;

		// Colocamos los botones en escena, para tablets
		Vector3 posIcon = shareBtn.transform.FindChild("icon").position;
		// This result is never written back, so the share icon keeps its scene position; only the
		// no-ads icon is moved.
		posIcon.x = GameManager.instance.WorldStartScreen.x + GameManager.instance.WorldSizeScreen.x * 0.165f;
		posIcon = noadsBtn.transform.FindChild("icon").position;
		posIcon.x = GameManager.instance.WorldSizeScreen.x - GameManager.instance.WorldSizeScreen.x * 0.235f;
		noadsBtn.transform.FindChild("icon").position = posIcon;

		// Seteamos la parte del record
		_recordgameObject 	= statsMenu.transform.FindChild ("Record").gameObject;
		_recordText 		= _recordgameObject.transform.FindChild ("record_text").gameObject.GetComponent<TextMesh>();
		newRecord.SetActive (false);

		// Salen todos los log banners en la misma posicion que Record
		_recordgameObject.transform.localPosition = new Vector3 (-15f, _recordgameObject.transform.localPosition.y, _recordgameObject.transform.localPosition.z);

		// Hay que comprobar que el menu de stats siempre aparezca desactivado
		statsMenu.SetActive (false);

		// Vamos a iniciar los log banners, certificamos todas las configuraciones
		initLogBanners ();

		if (charButton) {
			charButtonInitXpos = charButton.transform.position.x;
		}
		if (homeBtn) {
			homeBtnInitXpos = homeBtn.transform.position.x;
		}
	}


	// MOSTRAMOS MENU DE ESTADISTICAS
	public void ShowStatsMenu()
	{
		// El título de botellas cortadas
		title.text = LanguageManager.Instance.GetTextValue("stats_screen.top_label");
		// Shows the stored best, so saveRecord must run before this to include the last game.
		_recordText.text = loadlRecord().ToString("0");

		if (lastScoreWasRecord) {
			newRecord.SetActive(true);
		}

		statsMenu.SetActive (true);

		Hashtable parametros = new Hashtable();
		parametros.Add("time",0.5f);
		parametros.Add("x",endXPos);
		parametros.Add("islocal",true);

		_recordgameObject.SetActive (true);
		// Lo llevamos al centro
		iTween.MoveTo (_recordgameObject, parametros);

		// Iniciamos animación de contenido
		startAnim ();

	}


	// CIERRA MENU DE ESTADÍSTICAS
	public void HideStatsMenu()
	{
		// Ponemos a record en su sitio
		newRecord.SetActive (false);

		// Apagamos menu de stats
		statsMenu.SetActive (false);

		// Ponemos record en su posicion
		_recordgameObject.transform.localPosition = new Vector3 (-15f, _recordgameObject.transform.localPosition.y, _recordgameObject.transform.localPosition.z);

		// Ponemos todos los log banners en su sitio
		restoreLogbanners ();

		// Restores the X stored in Start, undoing the runAnim slide.
		charButton.transform.position = new Vector2 (charButtonInitXpos, charButton.transform.position.y);
		homeBtn.transform.position = new Vector2 (homeBtnInitXpos, homeBtn.transform.position.y);

		GameManager.instance.adManager.removeSquare ();

	}

	// Solo hide
	public void OnlyHide(){
		statsMenu.SetActive (false);
		GameManager.instance.adManager.removeSquare ();
	}

	public void onlyShow(){
		statsMenu.SetActive (true);
	}


	// Rotamos y llevamos los botones del HUD INICIO del GAMEOVER A FIN posicion
	public void startAnim(){
		// Animamos objetos HUD
		StartCoroutine (runAnim ());
	}

	IEnumerator runAnim(){

		Hashtable parametros = new Hashtable();

		// Charjume derecha
		parametros.Clear();
		// Targets sit 0.2 world units inside the right and left screen edges.
		float finalX = GameManager.instance.WorldSizeScreen.x - 0.2f;
		parametros.Add("position", new Vector3(finalX, charButton.transform.position.y));
		parametros.Add("time",1.2f);
		parametros.Add("islocal",false);
		parametros.Add("easetype",iTween.EaseType.easeOutCubic);
		iTween.MoveTo (charButton,parametros);


		parametros.Clear();
		finalX = GameManager.instance.WorldStartScreen.x + 0.2f;
		parametros.Add("position", new Vector3(finalX, homeBtn.transform.position.y));
		parametros.Add("time",1.2f);
		parametros.Add("islocal",false);
		parametros.Add("easetype",iTween.EaseType.easeOutCubic);
		iTween.MoveTo (homeBtn,parametros);

		yield return null;
	}




	private void sharePress(GameObject g){

		GameManager.instance.shareRewardmanager.nativeShareOpen ();
	}


	private void noAdsPress(GameObject g){


		// Both branches start the purchase; owners only also hear the stop sound.
		if (GameManager.instance.adManager.PlayerHasBuyNoAds) {
			GameManager.instance.soundManager.PlayStopFx();
			GameManager.instance.inAppManager.buyNoAds("");
		} else {
			GameManager.instance.inAppManager.buyNoAds("");
		}
	}


	// Sistema de texturas imágenes
	IEnumerator LoadPNG(string filePath) { 


		Texture2D tex = null;
		Debug.Log("Loading: "+filePath);

		WWW www = new WWW( filePath );



		yield return www;

		tex = www.texture;

		yield return tex;

		byte[] up;

	}


	/// <summary>
	/// Requires logCount of at least 1; slot 0 is the scene prefab itself, so it is reused, not
	/// cloned.
	/// </summary>
	private void initLogBanners(){

		_logBanners = new GameObject[logCount];
		_logBanners [0] = logBannerPref;

		// Establecemos posición de finalización del recorrido
		endXPos = logBannerPref.transform.localPosition.x;

		// Establecemos la posición en el eje X del primero, antes de que desaparezca por el otro lado
		_logBanners[0].transform.localPosition = new Vector3(-15f,logBannerPref.transform.position.y,logBannerPref.transform.position.z);

		_logBanners [0].SetActive (false);
		for (int i = 1; i < logCount; i++) {
			_logBanners [i] = Instantiate (logBannerPref);
			_logBanners [i].transform.parent = _logBanners [0].transform.parent;
			_logBanners [i].transform.localScale = _logBanners [0].transform.localScale;
			_logBanners [i].SetActive (false);

			// Establecemos el offset de cada logBanner
			_logBanners[i].transform.position = new Vector3 (
				_logBanners[0].transform.position.x,
				_logBanners[0].transform.position.y - (offsetY*i),
				_logBanners[0].transform.position.z);
		}

	}


	// Para la utilización de logBanners con datos de la aplicación
	public void ShowLogBanner(int id = 0){

		// id must be below logCount; only ids 0 and 1 get text and icon, others slide in with
		// their previous content.
		TextMesh b1 = _logBanners[id].transform.FindChild("logText").gameObject.GetComponent<TextMesh>();
		SpriteRenderer im0 = _logBanners[id].transform.FindChild("logIcon").gameObject.GetComponent<SpriteRenderer>();

		// Establecemos los valores del banner, para este test el 0 será monedas restantes ó listo para comprar.
		if (id==0) {
			
			im0.sprite = _icon0;
			// A negative or zero difference means enough coins, shown as the ready text.
			int _c = GameManager.instance.randomUnlockManager.costInCoinsOfCharacter - GameManager.instance.currencyManager.getCoins();
			string leftText = _c.ToString()+ " "+LanguageManager.Instance.GetTextValue("stats_screen.log_banner.coins_left");
			if (_c<=0){
				leftText = LanguageManager.Instance.GetTextValue("stats_screen.log_banner.coins_ready");
			}
			b1.text = leftText;
		} else if (id==1) {
			im0.sprite = _icon1;
			b1.text = LanguageManager.Instance.GetTextValue("stats_screen.log_banner.free_gift_close");
		}


		// Reactivamos el banner
		Hashtable parametros = new Hashtable();
		parametros.Add("time",1f);
		// Staggers banners by 0.1 s per id.
		parametros.Add("delay",id*0.1f);
		parametros.Add("x",endXPos);
		parametros.Add("islocal",true);
		_logBanners[id].SetActive (true);
		iTween.MoveTo (_logBanners [id], parametros);
	}



	// Una vez usados dejamos pillado cada log banner y lo dejamos en el 0 fuera de pantalla
	private void restoreLogbanners(){
		for (int i = 0; i < logCount; i++) {
			_logBanners [i].SetActive (false);

			// Lo colocamos en el eje 0 del X
			_logBanners [i].transform.localPosition = new Vector3 (-15f, _logBanners [i].transform.localPosition.y,_logBanners [i].transform.localPosition.z);
		}
	}


	/// <summary>
	/// The score is submitted to the leaderboard on every call, record or not.
	/// </summary>
	public bool saveRecord(int score){

		//Esto es para subir a la tabla de clasificacion de google play
		SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScore (GameManager.instance.gCentreManager.AndroidNameLeaderboard, score);

		Debug.Log ("SUBTIMMINGT score");

		// Strictly greater: tying the best is not a new record.
		if(score>loadlRecord() ){
			PlayerPrefs.SetInt("r", score);
			PlayerPrefs.Save ();
			lastScoreWasRecord = true;
			return true;
		} else {
			lastScoreWasRecord = false;
			return false;
		}
	}

	public int loadlRecord(){
		return PlayerPrefs.GetInt("r", 0);
	}


	public void saveSlices(int value){

		// Adds to the stored total without PlayerPrefs.Save, so it persists only when something
		// else saves; a large total can overflow int.
		PlayerPrefs.SetInt("s", value+loadlSlices());

	}
	int loadlSlices(){
		return PlayerPrefs.GetInt("s", 0);
	}

	public void savePerfects(int value){
		PlayerPrefs.SetInt("p", value+loadlPerfects());
	}
	int loadlPerfects(){
		return PlayerPrefs.GetInt("p", 0);
	}

	public void saveEarlys(int value){
		PlayerPrefs.SetInt("e", value+loadlEarlys());
	}
	int loadlEarlys(){
		return PlayerPrefs.GetInt("e", 0);
	}

	public void saveLoses(int value){
		PlayerPrefs.SetInt("l", value+loadlLoses());
	}
	int loadlLoses(){
		return PlayerPrefs.GetInt("l", 0);
	}

	public void saveBlacks(int value){
		PlayerPrefs.SetInt("b", value+loadlBlacks());
	}
	int loadlBlacks(){
		return PlayerPrefs.GetInt("b", 0);
	}
}
