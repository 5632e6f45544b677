using System.Collections;
using UnityEngine;

public class CarController : MonoBehaviour
{
	public static bool stopCar;
	//100 = fara avarii
	public float life = 100;
	//viteza masinii in m/s cat timp se apasa acceleratia
	public float speed = 25;
	private LevelManager levelManager;
	private bool cursaPornita;

	void Start()
	{
		levelManager = FindObjectOfType<LevelManager>();
		StartCoroutine(startCountdown());
	}

	//asteapta animatia de slide-in a controalelor, apoi porneste cursa
	IEnumerator startCountdown()
	{
		yield return new WaitForSeconds(1.0f);
		cursaPornita = true;
		levelManager.startRace = true;
	}

	void Update()
	{
		//acceleratia (sageata dreapta) merge doar dupa start si cat timp masina nu este oprita
		levelManager.accPress = cursaPornita && !stopCar && Input.GetKey(KeyCode.RightArrow);
		if(levelManager.accPress)
		{
			transform.position += new Vector3(speed*Time.deltaTime,0,0);
		}
	}
}
