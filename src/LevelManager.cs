using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Endless2DTerrain;

public class LevelManager : MonoBehaviour
{
//################################# PUBLIC VARIABLES ############################
	[HideInInspector]
	public bool win;
	[HideInInspector]
	public bool startGame;
	[HideInInspector]
	public bool cursaStart;
	[HideInInspector]
	public bool paused;
	[HideInInspector]
	public bool gameStart;
	 
	public static GeneralScript generalScript;
	public bool startRace;
	private bool enableEscape;
	[HideInInspector]
	public int coins;
	public static int currentSemn=1;
	public static float[] arrayDistanta = new float[]{0,300,500,800,1300,2000,2500,3000,4000,5000,8000}; //array pentru distantele la care se ridica semnele
	[HideInInspector]
	public bool accPress;
	public float[] fuelTank;
	//################################# PUBLIC VARIABLES ############################
	
	//################################# PRIVATE VARIABLES ############################
	private GameObject CountdownText;
	private GameObject pauseMenu;
	private GameObject pauseButton;
	private GameObject controlsLeft;
	private GameObject controlsRight;
	private GameObject soundGeneral;
	private GameObject girl;
	public Material[] materialDistanta;
	
	private Quaternion[] masiniRotation;
	private Vector3[] masiniPosition;
	private ButtonsManager buttonsManager;
	private TimeManager timeManager;
	private bool continueGame;
	private GameObject audioMenu;
	private bool interfataDeschisa;
	private bool playLoading;
	private float averageFPS;
	private bool destroyStart;
	private float tempScaleFuelX;
	
	private GameObject masina;
	private GameObject baraFuel;
	private GameObject distantaText;
	private GameObject coinsText;
	private GameObject damageText;
	private GameObject timeLeftText;
	
	private TerrainDisplayer terrainDisplayer;
	private bool semnGenerat;
	private float tempDistanta;
	
	private GameObject coinsFinal;
	private GameObject distanceFinal;
	private GameObject mesajFinal;
	
	private bool emptyFuel;
	private bool restartLevel;
	//################################# PRIVATE VARIABLES ############################
	
	
	
	
	void Awake()
	{
		// Awake runs before any Start, so the camera is handed to ButtonsManager before other
		// scripts read button input from it.
		buttonsManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
		buttonsManager.setCamera(GameObject.Find("Main Camera"));
		
	}
	
	
	// Use this for initialization
	void Start ()
	{
		//seteaza referinta de la scriptul general
		generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
		
		terrainDisplayer = GameObject.Find("Endless 2D Terrain").GetComponent<TerrainDisplayer>();
		averageFPS = 0;
		masina = GameObject.Find("MonsterTruck");
		
		CountdownText = GameObject.Find("Countdown");
		CountdownText.SetActive(false);
		//seteaza referinta de la scriptul de timp
		timeManager = gameObject.GetComponent<TimeManager>();
		
		//seteaza referinta de la interfata pauzei
		pauseMenu = GameObject.Find("PauseMenu");
		//seteaza referinta de la butonul de pauza(referinta statice)
		pauseButton = GameObject.Find("Pause");
		//seteaza referinta la bara de combustibil GUI
		baraFuel = GameObject.Find("baraFuel");
		// The pause button stays hidden until startRace is raised at the end of the slide-in
		// animation, so pausing is impossible during the intro.
		pauseButton.SetActive(false);
		//seteaza referinta de la butoanele de mers la stanga si la dreapta
		controlsLeft = GameObject.Find("AlignLeft");
		controlsRight = GameObject.Find("AlignRight");
		//seteaza interfata curenta pt mouse pointer de pe butoanele de numarul level
		generalScript.currentInterface = "Level";
		
		//initializeaza variablilele statice cu valoarea 0
		reseteazaVariabileStatice();
		//seteaza referintele la textele GUI din level scene
		distantaText = GameObject.Find("distantaText");
		coinsText = GameObject.Find("coinsText");
		damageText = GameObject.Find("damageText");
		timeLeftText = GameObject.Find("timeText");
		
		
		// The full-tank width of the fuel bar is captured once here; every later frame scales
		// against this value, so it must be read before the bar is first resized.
		tempScaleFuelX = baraFuel.transform.localScale.x;
		pauseMenu.SetActive(false);
		//porneste timerul combustibilului si il pune pauza. Timerul porneste la accelerare in functie de stare.
		timeManager.StartTimer(fuelTank[generalScript.combustibilUpgrade]);
		timeManager.PauseTimer();
		// The time scale is reset because a pause or countdown from the previous scene can leave
		// it at 0 or 0.0001.
		Time.timeScale=1;
	}
	//initializeaza variablilele statice cu valoarea 0
	private void reseteazaVariabileStatice()
	{
		// These statics outlive the scene. Without this reset, a restarted run would keep the sign
		// index and end flags from the previous run.
		currentSemn=1;
		TerrainManager.changeMaterial = 0;
		TerrainManager.genereazaSemn = false;
		TerrainManager.genereazaSemnRecord = false;
		// If stopCar stayed true, the car would stay frozen after a restart, and record signs
		// would never be placed.
		CarController.stopCar = false;
		HUDFPS.fps =0;
	}

	/// <summary>
	/// Empty; nothing calls it.
	/// </summary>
	private void showBanner()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
//################################# GUI ############################
		//daca distanta text este mai mica decat cea curenta atunci se seteaza distanta maxima cat a mers masina
		if(tempDistanta<=masina.transform.position.x)
		{
			//rotunjire valoare
			tempDistanta = Mathf.Round(masina.transform.position.x);
		}
		//se seteaza textul distantei in GUI
		distantaText.GetComponent<TextMesh>().text = Mathf.Round(tempDistanta).ToString()+"m";
		//se seteaza textul lifepoins in GUI
		damageText.GetComponent<TextMesh>().text = Mathf.Round(masina.GetComponent<CarController>().life).ToString()+"%";
//################################# GUI ############################

//################################# GENERARE SEMN DISTANTA ############################		
		//verificare daca semnul de check point trebuie generat
		if(TerrainManager.genereazaSemn)
		{
			// The flag is cleared before the sign is built, so a sign is placed only once per
			// request, even though Update runs every frame.
			TerrainManager.genereazaSemn = false;
			//instantiaza prefab generare semn
			GameObject semn = Instantiate(Resources.Load("CheckPoint")) as GameObject;
			//seteaza vectorul de materiale al semnului
			Material[] semnMateriale = new Material[2];
			semnMateriale[0] = semn.transform.GetChild(0).GetComponent<Renderer>().materials[0];
			// The second child's material overwrites slot 0 straight away, so both faces get child
			// 1's base material plus the distance material.
			semnMateriale[0] = semn.transform.GetChild(1).GetComponent<Renderer>().materials[0];
			// currentSemn starts at 1 and goes up by one per sign. Both materialDistanta and
			// arrayDistanta must be long enough for every sign requested. For example, the
			// eleventh sign reads index 11, which is past the end of arrayDistanta.
			semnMateriale[1] = materialDistanta[currentSemn];
			//seteaza materialul pe ambele parti ale semnului
			semn.transform.GetChild(0).GetComponent<Renderer>().materials = semnMateriale;
			semn.transform.GetChild(1).GetComponent<Renderer>().materials = semnMateriale;
			//cauta pozitia semnului in functie de distanta setata in array
			Vector3 pozitieSemn = terrainDisplayer.PrefabManager.FindLocationAlongTerrain(arrayDistanta[currentSemn]);
			//reseteaza z-ordering pozitie semn
			pozitieSemn.z = 0;
			//seteaza pozitia semnului
			semn.transform.position = pozitieSemn;
			//incrementeaza current semn pentru a lua urmatoarea valoare din array
			currentSemn++;			
		}
		//verificare daca semnul de check point trebuie generat si daca mai are record
		if(TerrainManager.genereazaSemnRecord && GeneralScript.bestRecordDistance!=0 && !CarController.stopCar)
		{
			//instantiaza prefab generare semn
			TerrainManager.genereazaSemnRecord = false;
			// The record sign is placed only when a record exists (nonzero) and the car is still
			// running, so no sign is spawned after the run ends.
			GameObject semn = Instantiate(Resources.Load("CheckPoint")) as GameObject;
			//seteaza vectorul de materiale al semnului
			Material[] semnMateriale = new Material[2];
			semnMateriale[0] = semn.transform.GetChild(0).GetComponent<Renderer>().materials[0];
			semnMateriale[0] = semn.transform.GetChild(1).GetComponent<Renderer>().materials[0];
			// The last distance material is kept for the record sign and is never used by an
			// ordinary distance sign, as long as currentSemn stays below Length-1.
			semnMateriale[1] = materialDistanta[materialDistanta.Length-1];
			//seteaza materialul pe ambele parti ale semnului
			semn.transform.GetChild(0).GetComponent<Renderer>().materials = semnMateriale;
			semn.transform.GetChild(1).GetComponent<Renderer>().materials = semnMateriale;
			print(GeneralScript.bestRecordDistance);
			//cauta pozitia semnului in functie de distanta setata in array
			Vector3 pozitieSemn = terrainDisplayer.PrefabManager.FindLocationAlongTerrain(GeneralScript.bestRecordDistance);
			//reseteaza z-ordering pozitie semn
			pozitieSemn.z = 0;
			//seteaza pozitia semnului
			semn.transform.position = pozitieSemn;
		}
		
		//daca masina a trecut de 150m atunci se distruge obiectul cu poza de start
		if(tempDistanta>150 && !destroyStart)
		{
			// The flag makes sure Find and Destroy run only once, after the truck passes 150 m.
			destroyStart = true;
			Destroy(GameObject.Find("StartMesh"));
		}
//################################# GENERARE SEMN DISTANTA ############################
		
//################################# INTERFATA FUEL & COINS ############################
		//seteaza valoare monezi in GUI
		coinsText.GetComponent<TextMesh>().text = coins.ToString();
		
		// emptyFuel latches, so checkGameEnd and its end coroutine start only once when the timer
		// goes negative.
		if(timeManager.GetFloatTime()<0 && !emptyFuel)
		{
			// On later frames emptyFuel skips the else branch too, so the bar stays at 0 instead of
			// showing the stopped timer's negative width.
			emptyFuel = true;
			//in momentul in care a rămas fara combustibil atunci se seteaza scala barei de combustibil pe 0
			baraFuel.transform.localScale = new Vector3(0,baraFuel.transform.localScale.y,baraFuel.transform.localScale.z);
			//se verifica conditia de EndGame
			checkGameEnd();
		}
		else if(!emptyFuel)
		{
			//se seteaza scala barei de combustibil in derulare in functie de combustibilul ramas fata de cel maxim
			baraFuel.transform.localScale = new Vector3(tempScaleFuelX*timeManager.GetFloatTime()/fuelTank[generalScript.combustibilUpgrade],baraFuel.transform.localScale.y,baraFuel.transform.localScale.z);
		}
//################################# INTERFATA FUEL & COINS ############################

//################################# INTERFATA PAUZA ############################
		//se verifica apasarile de butoane
		getInputs();
		
		//se verifica apasare tasta escape pt declansare pauza
		if(Input.GetKeyDown(KeyCode.Escape) && !CountdownText.activeInHierarchy && buttonsManager.audioInterface==null && !interfataDeschisa && enableEscape)
		{		
			//seteaza valoarea care indica jocul este pus pauza
			paused = togglePause();
		}
		
		//calculeaza media fps in ultimele 2 cadre
		averageFPS = (averageFPS+HUDFPS.fps)/2;	
		
		//variabila care se seteaza la apasarea pauze + 3..2..1 numaratoare
		if(continueGame)
		{
			// The flag is set by togglePause on resume and cleared here, so only one countdown
			// coroutine starts per resume.
			continueGame = false;
			CountdownText.SetActive(true);
			//porneste corutina doar de 3 secunde pentru a face numaratoare la pauza
			//ATENTIE: NU TREBUIE SA FOLOSESTI YIELD CA TIMPUL SA FIE OPRIT !!
			StartCoroutine(CountdownPause());
		}
//################################# INTERFATA PAUZA ############################			

		//variabila startRace devine true cand s-a terminat animatia de slider-in
		//in corutina startCountdown din script-ul CarController
		if(startRace)
		{
			//seteaza variabila startRace pe false pentru ca aceasta sa se execute o singura data
			startRace = false;
			// startRace is raised from outside once the intro ends; clearing it here makes this
			// block run a single time.
			pauseButton.SetActive(true);
			//activeaza tasta escape
			enableEscape = true;
			//interfata timpului devine activa
			timeManager.ResumeTimer();
		}
		
		//in momentul in care a apasat acceleratia atunci se activeaza timpul in derulare
		//variabila accPress poate deveni true doar dupa ce s-a terminat animatia de interfata incastrata
		if(accPress)
		{
			// The fuel timer runs only while accelerating. This runs every frame, so it also
			// overrides the ResumeTimer call in the startRace block once the pedal is released.
			timeManager.ResumeTimer();
		}else
		{
			//in momentul iesirii din acceleratie atunci se dezactiveaza timpul
			timeManager.PauseTimer();
		}
	}

//initializeaza meniul de loading
	private void initializareNivel()
	{
		// playLoading guards against spawning a second loading overlay if the button fires again.
		if(playLoading)
		{
			print(playLoading);
			playLoading = false;
			interfataDeschisa = true;
			GameObject loading = Instantiate(Resources.Load("Loading")) as GameObject;
			// The overlay is parented to the camera at a fixed local offset so it stays in front
			// of the view whatever the camera's position.
			loading.transform.parent = GameObject.Find("Main Camera").transform;
			loading.transform.localPosition = new Vector3(0,0,0.35f);
			loading.transform.localScale = new Vector3(0.06f,0.055f,0.055f);
			loading.transform.localEulerAngles = Vector3.zero;
		}
	}

//verifica apasare butoane
	private void getInputs()
	{
		//se verifica butonulu care a fost apasat ca sa se stie care actiune trebuie sa se intample
		switch(buttonsManager.buttonPress)
		{
			//daca s-a apasat pauza atunci se apeleaza togglePause()
			case "Pause":
				//sunet apasare
				GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
				// When effects are muted, the click sound that was just queued is stopped straight
				// away.
				if(buttonsManager.stopFx==1)
				{
					GeneralScript.soundManagerRef.stopFxSounds();
				}
				// Setting buttonPress to "Pressed" consumes the press, so the action does not
				// repeat on the next frame.
				buttonsManager.buttonPress="Pressed";
				paused = togglePause();
			break;	
			//daca s-a apasat butonul spre menu atunci se merge la scena alegere nivel
			case "MainMenu":
				GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
				if(buttonsManager.stopFx==1)
				{
					GeneralScript.soundManagerRef.stopFxSounds();
				}
				playLoading = true;
				buttonsManager.buttonPress="Pressed";
				
				goToSelectLevel();
				break;
			//daca s-a apasat butonul restart atunci se reporneste scena curenta
			case "RestartLevelMenu":
				GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
				if(buttonsManager.stopFx==1)
				{
					GeneralScript.soundManagerRef.stopFxSounds();
				}
				buttonsManager.buttonPress="Pressed";
				playLoading = true;
				buttonsManager.playButton = true;
				initializareNivel();				
				break;
			case "NextLevel":
				// restartLevel is read later by continueToGame. When true, it goes to level
				// select; when false, it reloads the level.
				restartLevel = true;
				Debug.Log("number of restart: "+GeneralScript.numberOfLevelRestart);
				Debug.Log("reclama random: "+GeneralScript.reclamaRandom);
				Debug.Log("adsStatus: "+GeneralScript.adsStatus);
				// When an interstitial is loaded, navigating and saving are put off until the ad
				// is closed, in continueToGame.
				if (Singleton<AdvertisementManager>.Instance.interstitialLoadedAdmob)
				{
					showAD();
					buttonsManager.buttonPress="Pressed";
				}
				else
				{
					GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
					if(buttonsManager.stopFx==1)
					{
						GeneralScript.soundManagerRef.stopFxSounds();
					}
					buttonsManager.buttonPress="Pressed";
					playLoading = true;
					goToSelectLevel();
					// Statistics are saved only after the scene change has started. The totals
					// were already added in CountdownCheckLost.
					SaveValues();
				}
				break;
			case "RestartLevel":
				restartLevel = false;
				Debug.Log("number of restart: "+GeneralScript.numberOfLevelRestart);
				Debug.Log("reclama random: "+GeneralScript.reclamaRandom);
				Debug.Log("adsStatus: "+GeneralScript.adsStatus);
				if (Singleton<AdvertisementManager>.Instance.interstitialLoadedAdmob)
				{
					showAD();
					buttonsManager.buttonPress="Pressed";
				}
				else
				{
					GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
					if(buttonsManager.stopFx==1)
					{
						GeneralScript.soundManagerRef.stopFxSounds();
					}
					buttonsManager.buttonPress="Pressed";
					buttonsManager.playButton = true;
					playLoading = true;
					initializareNivel();
					SaveValues();
				}
				break;
			//butonul de reluare a nivelului curent
			case "ResumeLevel":
				GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
				if(buttonsManager.stopFx==1)
				{
					GeneralScript.soundManagerRef.stopFxSounds();
				}
				buttonsManager.buttonPress="Pressed";
				paused = togglePause();
				break;
		}
	}

//incarca scena de alegere nivel
	private void goToSelectLevel()
	{
		print(playLoading);
		if(playLoading)
		{
			Time.timeScale=1;
			playLoading = false;
			interfataDeschisa = true;
			GameObject loading = Instantiate(Resources.Load("Loading")) as GameObject;
			loading.transform.parent = GameObject.Find("Main Camera").transform;
			loading.transform.localPosition = new Vector3(0,0,0.35f);
			loading.transform.localScale = new Vector3(0.06f,0.055f,0.055f);
			loading.transform.localEulerAngles = Vector3.zero;
			//variabila care indica butonulPausa nu mai poate fi apasat pana in momentul in care se face load
			generalScript.pausePress = true;
			//se pune interfata curenta pentru ca mouse-ul sa devina invizibil
			generalScript.currentInterface = "CarSelect(Clone)";
		}
	}
	//incarca scena titleScreen
	private void goToTitleScreen()
	{
		if(playLoading)
		{
			playLoading = false;
			interfataDeschisa = true;
			GameObject loading = Instantiate(Resources.Load("Loading")) as GameObject;
			loading.transform.parent = GameObject.Find("Main Camera").transform;
			loading.transform.localPosition = new Vector3(0,0,0.35f);
			loading.transform.localScale = new Vector3(0.06f,0.055f,0.055f);
			loading.transform.localEulerAngles = Vector3.zero;
			//variabila care indica butonulPausa nu mai poate fi apasat pana in momentul in care se face load
			generalScript.pausePress = true;
			//se pune interfata curenta pentru ca mouse-ul sa devina invizibil
			generalScript.currentInterface = "TitleScreen(Clone)";
		}
	}
//deschide interfata Win
	private void levelWin()
	{
		interfataDeschisa = true;
		GameObject win = Instantiate(Resources.Load("WinScreen")) as GameObject;
		win.transform.parent = GameObject.Find("Main Camera").transform;
		win.transform.localPosition = new Vector3(0,0,0.4f);
		win.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		win.transform.localEulerAngles = Vector3.zero;
	}
//deschide interfata Lost
	private void levelLost()
	{
		interfataDeschisa = true;
		GameObject lost = Instantiate(Resources.Load("LostScreen")) as GameObject;
		lost.transform.parent = GameObject.Find("Main Camera").transform;
		lost.transform.localPosition = new Vector3(0,0,0.4f);
		lost.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		lost.transform.localEulerAngles = Vector3.zero;
	}
	//deschide interfata de gameWin
	private void gameWin()
	{
		interfataDeschisa = true;
		GameObject win = Instantiate(Resources.Load("CongratulationsScreen")) as GameObject;
		win.transform.parent = GameObject.Find("Main Camera").transform;
		win.transform.localPosition = new Vector3(0,0,0.4f);
		win.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
		win.transform.localEulerAngles = Vector3.zero;
	}
	//seteaza valorile pt pauza in timescale si activeaza/dezactiveaza interfata de pauza
	private bool togglePause()
	{		
		//verifica time scale-ul curent pentru a determina ce trebuie schimbat
		//daca time scale-ul este 0 atunci se reseteaza la valoare default
		if(Time.timeScale==0)
		{
			pauseMenu.SetActive(false);
			continueGame = true;
		  	// A near-zero scale is used instead of 1 because the countdown coroutine can only
		  	// advance when time is not fully stopped. The countdown itself restores the scale to
		  	// 1.
		  	Time.timeScale=0.0001f;
			return false;
		}
		//se seteaza timescale-ul pe 0 pentru a "pune pauza"
		else	
		{
			//dezactiveaza interfata din GUI
			controlsLeft.SetActive(false);
			controlsRight.SetActive(false);
			pauseButton.SetActive(false);
			// With timeScale at 0, WaitForSeconds never finishes, so nothing time-based moves
			// until resume.
			pauseMenu.SetActive(true);
			//seteaza Time.scale la 0 pentru a pune pauza jocului
			Time.timeScale=0;
			return true;
		}
	}

	//corutina folosita pentru contorizarea 3 secunde la startul apasarii pauzei
	IEnumerator CountdownPause()
	{
		
		CountdownText.GetComponent<TextMesh>().text = "3";
		// Under a time scale of 0.0001, each 0.0001 s wait lasts about one real second, so the
		// whole 3-2-1-GO runs in roughly four seconds.
		yield return new WaitForSeconds(0.0001f);
		CountdownText.GetComponent<TextMesh>().text = "2";
		yield return new WaitForSeconds(0.0001f);
		
		
		CountdownText.GetComponent<TextMesh>().text = "1";
		// The controls come back on "1", one step before time returns to normal.
		controlsLeft.SetActive(true);
		controlsRight.SetActive(true);
		yield return new WaitForSeconds(0.0001f);
		
		CountdownText.GetComponent<TextMesh>().text = "GO!";
		yield return new WaitForSeconds(0.0001f);
		
		CountdownText.SetActive(false);
		pauseButton.SetActive(true);
		Time.timeScale=1;
	}
	
	//corutina folosita pentru contorizarea 3 secunde la startul jocului
	IEnumerator Countdown()
	{
		// Nothing starts this coroutine. Its four one-second waits give about
		// four seconds before the pause button appears.
		cursaStart = true;
		yield return new WaitForSeconds(1.0f);
		yield return new WaitForSeconds(1.0f);
		yield return new WaitForSeconds(1.0f);
		yield return new WaitForSeconds(1.0f);
		
		pauseButton.SetActive(true);
		gameStart = true;
	}
	//show banner interstitial
	private void showAD()
	{
		GeneralScript.adsManager.ShowInterstitial();
		// The handler is added on every call and removed in the callback, so each shown ad
		// triggers continueToGame only once.
		Singleton<AdvertisementManager>.Instance.interstitial.OnAdClosed += continueToGame;
		
	}
	
	//callback interstitial
	void continueToGame(object sender, System.EventArgs e)
	{
		// Unsubscribing first stops a later ad-closed event from running the navigation again.
		Singleton<AdvertisementManager>.Instance.interstitial.OnAdClosed -= continueToGame;
		if(restartLevel)
		{
			GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
			if(buttonsManager.stopFx==1)
			{
				GeneralScript.soundManagerRef.stopFxSounds();
			}
			buttonsManager.buttonPress="Pressed";
			playLoading = true;
			goToSelectLevel();
			SaveValues();
		}
		else
		{
			GeneralScript.soundManagerRef.AddFxSound("hitbutton",false,1);
			if(buttonsManager.stopFx==1)
			{
				GeneralScript.soundManagerRef.stopFxSounds();
			}
			buttonsManager.buttonPress="Pressed";
			buttonsManager.playButton = true;
			playLoading = true;
			initializareNivel();
			SaveValues();
		}
	}
	//verifica cand se termina jocul in conditiile win
	IEnumerator CountdownCheckWin()
	{
		yield return new WaitForSeconds(3.0f);
		levelWin();		
	}
	
	//verifica cand se termina jocul in conditiile lost
	IEnumerator CountdownCheckLost()
	{		
		// This is set before the three-second wait so the Escape key and app-pause cannot open the
		// pause menu while the end screen is pending.
		interfataDeschisa = true;
		//ia distanta maxima de la floatul general la acest nivel
		float dist = tempDistanta;
		//suma distanta totala statistica
		generalScript.totalDistanceStatistics+=dist;
		//verifica daca recordul este mai mic decat distanta curenta(nu apare recordul daca a mers sub 150)
		if(GeneralScript.bestRecordDistance < dist && dist>150)
		{
			// Runs under 150 m never set a record, which keeps the record sign from appearing
			// almost at the start.
			GeneralScript.bestRecordDistance = dist;
		}
		//suma valoarea monedelor returnata in statistici
		generalScript.totalCoinsStatistics+=coins;	
		//suma valoarea monedelor returnata in total monezi de cheltuit la magazin	
		generalScript.totalCoinsForSpent+=coins;
		
		//incrementeaza si salveaza numarul de restart-uri
		GeneralScript.numberOfLevelRestart++;
		// The restart count is saved right away, while the other totals wait for SaveValues.
		PlayerPrefs.SetInt("numberOfLevelRestart",GeneralScript.numberOfLevelRestart);
		
		//activeaza interfata LostScreen dupa 3 secunde
			yield return new WaitForSeconds(3.0f);
			// After this wait, levelLost instantiates the screen, so the Find calls below only
			// work if its texts exist in that prefab.
			levelLost();
		
		//seteaza textele din GUI
		coinsFinal = GameObject.Find("CoinsFinal");
		coinsFinal.GetComponent<TextMesh>().text=coins.ToString();
		distanceFinal = GameObject.Find("DistanceFinal");
		distanceFinal.GetComponent<TextMesh>().text=dist.ToString()+"m";
		mesajFinal = GameObject.Find("MesajFinal");
		// The message is chosen from the timer: a negative time means out of fuel, and anything
		// else is treated as a destroyed car.
		if(timeManager.GetFloatTime()<0)
		{
			mesajFinal.GetComponent<TextMesh>().text="YOU'RE OUT OF FUEL";
		}
		else
		{
			mesajFinal.GetComponent<TextMesh>().text="YOUR CAR IS DESTROYED";
		}
		
		
		//construim eventul
		#region FPS

		if(averageFPS<10)
		{
			GA.API.Design.NewEvent("FPS:0-10");
		}
		else if (averageFPS<20)
		{
			GA.API.Design.NewEvent("FPS:10-20");
		}
		else if (averageFPS<30)
		{
			GA.API.Design.NewEvent("FPS:20-30");
		}
		else
		{
			GA.API.Design.NewEvent("FPS:30+");
		}
		
		#endregion
	}
	
	
//################################# END GAME ############################
//functie apelata din exterior pentru verificarea conditiilor de EndGame
	public void checkGameEnd()
	{
		//opreste masina
		CarController.stopCar = true;
		//daca timpul este mai mic decat 0 atunci a ramas fara combustibil
		if(timeManager.GetFloatTime()<0)
		{
			// win is only ever cleared here; nothing sets it to true.
			win = false;
		}
		//se termina timpul
		timeManager.StopTimer();
		pauseButton.SetActive(false);
		controlsLeft.SetActive(false);
		controlsRight.SetActive(false);
		// This can be called from outside as well as on empty fuel. A second call would start
		// another coroutine and count the run's statistics twice.
		StartCoroutine(CountdownCheckLost());
	}
//################################# END GAME ############################

	
//################################# SAVE & EXIT ############################
//salvarea valorilor
	public void SaveValues()
	{
		PlayerPrefs.SetFloat("bestRecordDistance",GeneralScript.bestRecordDistance);
		PlayerPrefs.SetInt("totalCoinsStatistics",generalScript.totalCoinsStatistics);
		//salveaza in variabila care cuantifica totalul monezilor ce se pot cheltui la magazin
		PlayerPrefs.SetInt("totalCoinsForSpent",generalScript.totalCoinsForSpent);
		PlayerPrefs.SetFloat("totalDistanceStatistics",generalScript.totalDistanceStatistics);		
		// The sound settings and the first-time flag are saved together with the statistics on
		// every save.
		PlayerPrefs.SetInt("stopFx",buttonsManager.stopFx);
		PlayerPrefs.SetInt("stopMusic",buttonsManager.stopMusic);
		PlayerPrefs.SetInt("FirstTime",generalScript.firstTime);
	}
	
//functie apelata la pauza/ continuare a aplicatiei din exterior pentru music background/pauza
	void OnApplicationPause(bool stare)
	{
		if(buttonsManager.stopMusic==1)
		{
			GeneralScript.soundManagerRef.stopLoopSounds();
		}
		if(buttonsManager.stopFx==1)
		{
			GeneralScript.soundManagerRef.stopFxSounds();
			GeneralScript.soundManagerRef.stopEngineSounds();
		}
		// The game auto-pauses only when the app loses focus (stare false), and only if no
		// countdown, audio menu or end screen is open and the game is not already paused.
		if(!stare && !paused && !CountdownText.activeInHierarchy && buttonsManager.audioInterface==null && !interfataDeschisa)
		{
			paused = togglePause();
		}
	}
//################################# SAVE & EXIT ############################
	
	
}
