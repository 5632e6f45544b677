using UnityEngine;

//timerul combustibilului: secundele ramase scad pe timpul scalat cat timp ruleaza
public class TimeManager : MonoBehaviour
{
	private float timpRamas;
	private bool ruleaza;

	public void StartTimer(float secunde)
	{
		timpRamas = secunde;
		ruleaza = true;
	}

	public void PauseTimer()
	{
		ruleaza = false;
	}

	public void ResumeTimer()
	{
		ruleaza = true;
	}

	//oprit, timerul isi pastreaza valoarea (sub 0 cand s-a terminat combustibilul)
	public void StopTimer()
	{
		PauseTimer();
	}

	public float GetFloatTime()
	{
		return timpRamas;
	}

	void Update()
	{
		if(ruleaza)
		{
			timpRamas -= Time.deltaTime;
		}
	}
}
