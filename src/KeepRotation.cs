using UnityEngine;

public class KeepRotation : MonoBehaviour 
{

    public KeepRotation()
    {
    }
	protected void Start() 
	{
		useGUILayout = false;
	}
	
	protected void Update() 
	{
	
	}
}
