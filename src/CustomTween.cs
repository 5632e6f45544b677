using UnityEngine;

public class CustomTween : MonoBehaviour
{
	//porneste un tween iTween; mesajul de final ajunge la acest obiect (GeneralScript)
	//ignoraTimeScale lasa tween-ul sa mearga si cand jocul este pe pauza (Time.timeScale 0)
	public void CustomTweenType(string tip, GameObject tinta, float x, float y, float z, float timp, string easeType, bool ignoraTimeScale, string onComplete, float delay, string parametri)
	{
		if(tip == "MoveTo")
		{
			iTween.MoveTo(tinta, iTween.Hash("x", x, "y", y, "z", z, "time", timp, "easetype", easeType, "ignoretimescale", ignoraTimeScale, "oncomplete", onComplete, "oncompletetarget", gameObject, "delay", delay));
		}
	}
}
