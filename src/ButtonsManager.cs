using UnityEngine;

public class ButtonsManager : MonoBehaviour
{
	//numele butonului apasat, citit de LevelManager
	[HideInInspector]
	public string buttonPress;
	//1 = sunet oprit
	public int stopFx;
	public int stopMusic;
	//interfata setarilor audio, null cat timp nu este deschisa
	public GameObject audioInterface;
	//cere incarcarea nivelului la finalul animatiei de loading
	[HideInInspector]
	public bool playButton;
	private Camera cameraCurenta;

	void Awake()
	{
		stopFx = PlayerPrefs.GetInt("stopFx");
		stopMusic = PlayerPrefs.GetInt("stopMusic");
	}

	//camera se schimba cu fiecare scena, acest obiect ramane
	public void setCamera(GameObject camera)
	{
		cameraCurenta = camera.GetComponent<Camera>();
	}

	void Update()
	{
		RaycastHit hit;
		//la click se cauta butonul de sub mouse
		if(Input.GetMouseButtonDown(0) && cameraCurenta && Physics.Raycast(cameraCurenta.ScreenPointToRay(Input.mousePosition), out hit))
		{
			buttonPress = hit.collider.gameObject.name;
		}
	}
}
