/*
 * Once at start, shows the device's activity indicator and has the CustomTween on the
 * GeneralScript object run a linear MoveTo tween on the object named stanga.
 */
using UnityEngine;


public class LoadingAnimation : MonoBehaviour
{
//################################# PRIVATE VARIABLES ############################
	private GameObject parteaStanga;
//################################# PRIVATE VARIABLES ############################
	void Start ()
	{
		parteaStanga = GameObject.Find ("stanga");
		Handheld.StartActivityIndicator ();
		GameObject.Find ("GeneralScript").GetComponent<CustomTween> ().CustomTweenType ("MoveTo", parteaStanga, 0, 0, 0, 0.6f,iTween.EaseType.linear.ToString (), true, "LoadingAnimationComplete", 0, string.Empty);
	}
	void Update ()
	{		
	}
	
}
