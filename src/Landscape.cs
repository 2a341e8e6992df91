/*
 * Inspector data for landscape building: road, offroad and wall materials and road width.
 */
using UnityEngine;

public class Landscape : MonoBehaviour 
{	
	public Material roadMaterial;
	public Material offroadMaterial;
	public Material wallMaterial;
	
	public float roadWidth = 5.0f;
}
