using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	//sursele de sunet pe tipuri: efecte, sunete in bucla (muzica) si motor
	private List<AudioSource> fxSounds = new List<AudioSource>();
	private List<AudioSource> loopSounds = new List<AudioSource>();
	public List<AudioSource> engineSounds = new List<AudioSource>();

	//reda clipul din Resources pe o sursa noua, pastrata cu efectele sau cu buclele
	public void AddFxSound(string nume, bool loop, float volum)
	{
		AudioSource sursa = gameObject.AddComponent<AudioSource>();
		sursa.clip = (AudioClip)Resources.Load(nume);
		sursa.loop = loop;
		sursa.volume = volum;
		sursa.Play();
		(loop ? loopSounds : fxSounds).Add(sursa);
	}

	public void stopFxSounds()
	{
		opreste(fxSounds);
	}

	public void stopLoopSounds()
	{
		opreste(loopSounds);
	}

	public void stopEngineSounds()
	{
		opreste(engineSounds);
	}

	private void opreste(List<AudioSource> surse)
	{
		foreach(AudioSource sursa in surse)
		{
			sursa.Stop();
		}
	}
}
