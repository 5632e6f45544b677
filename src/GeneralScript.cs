using UnityEngine;

public class GeneralScript : MonoBehaviour
{
//################################# PUBLIC VARIABLES ############################
	public static SoundManager soundManagerRef;
	public static AdvertisementManager adsManager;
	public static float bestRecordDistance;
	public static int numberOfLevelRestart;
	public static int reclamaRandom;
	public static int adsStatus;
	[HideInInspector]
	public string currentInterface;
	public int combustibilUpgrade;
	[HideInInspector]
	public bool pausePress;
	public int firstTime;
	public float totalDistanceStatistics;
	public int totalCoinsStatistics;
	public int totalCoinsForSpent;
//################################# PUBLIC VARIABLES ############################

	void Awake()
	{
		//obiectul general ramane intre scene, camera se schimba cu fiecare scena
		DontDestroyOnLoad(gameObject);
		//se incarca valorile salvate de LevelManager, ca o salvare sa nu suprascrie totalurile cu cele ale unei singure curse
		bestRecordDistance = PlayerPrefs.GetFloat("bestRecordDistance");
		totalCoinsStatistics = PlayerPrefs.GetInt("totalCoinsStatistics");
		totalCoinsForSpent = PlayerPrefs.GetInt("totalCoinsForSpent");
		totalDistanceStatistics = PlayerPrefs.GetFloat("totalDistanceStatistics");
		firstTime = PlayerPrefs.GetInt("FirstTime");
		numberOfLevelRestart = PlayerPrefs.GetInt("numberOfLevelRestart");
		soundManagerRef = GetComponent<SoundManager>();
		adsManager = Singleton<AdvertisementManager>.Instance;
	}

	//mesaj trimis de tween-ul animatiei de loading cand se termina
	void LoadingAnimationComplete()
	{
		ButtonsManager buttonsManager = GetComponent<ButtonsManager>();
		//playButton cere nivelul, altfel se merge in meniu
		if(buttonsManager.playButton)
		{
			buttonsManager.playButton = false;
			Application.LoadLevel("Level");
		}
		else
		{
			Application.LoadLevel("Menu");
		}
	}
}
