/*
 * Holds a public material array, serialized so it can be set in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class MaterialTextura : MonoBehaviour
{
	public Material[] materialTextura;
	
}
