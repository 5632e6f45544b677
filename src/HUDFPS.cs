using UnityEngine;

//cadre pe secunda masurate pe timp nescalat
public class HUDFPS : MonoBehaviour
{
	public static float fps;
	public float updateInterval = 0.5f;
	private float timp;
	private int cadre;

	void Update()
	{
		timp += Time.unscaledDeltaTime;
		cadre++;
		if(timp >= updateInterval)
		{
			fps = cadre/timp;
			timp = 0;
			cadre = 0;
		}
	}
}
