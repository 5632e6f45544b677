using UnityEngine;

//un singur T, gasit in scena sau creat pe un obiect nou pastrat intre scene
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if(!instance)
			{
				instance = FindObjectOfType<T>();
			}
			if(!instance)
			{
				GameObject obiect = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(obiect);
				instance = obiect.AddComponent<T>();
			}
			return instance;
		}
	}
}
