/*
 * At start, spawns a Girl from Resources when none is assigned, hands it to the animation trigger
 * and drops the finish line onto the ground. The first trigger entry reports the finish to the
 * shared controller and removes this component, so it fires once.
 */
using UnityEngine;

public class PointFinish : MonoBehaviour
{
	public Transform line;
	public Transform girlPosition;
	public AnimationTrigger animationTrigger;
	public Girl girl; 
	// Use this for initialization
	protected void Start () 
	{
		useGUILayout=false;
		
		if(!girl)
		{
			var girlPrefab=(Girl)Resources.Load("Girl",typeof(Girl));
			girl=(Girl)Instantiate(girlPrefab, girlPosition.position, girlPosition.rotation);
			girl.transform.parent=transform;
		}
		animationTrigger.girl=girl;
		positionLine();
	}
	
	void positionLine()
	{
		var pos=line.position;
		pos.y+=30;
		// Casts down from 30 units above the line; each non-trigger hit overwrites the line's
		// pose, so the last such hit returned decides it.
		foreach(var hit in Physics.RaycastAll(pos,-Vector3.up))
		{
			if(!hit.collider.isTrigger)
			{
				line.position=hit.point;
				line.rotation=Quaternion.LookRotation(hit.normal,Vector3.right);
			}
		}
	}
	
	protected void OnTriggerEnter()
	{
		if(Controller.sharedController)
		{
			Controller.sharedController.FinishDistance();
		}
		Destroy(this);
	}
}
