/*
 * Destroys its game object at Start when ProductInfo turns the games link off.
 */
using UnityEngine;

public class GetMoreGamesButton : MonoBehaviour 
{

    public GetMoreGamesButton()
    {
    }
	
	protected void Start() 
	{
		useGUILayout = false;
		if (!ProductInfo.Instance.showGamesLink)
		{
			Destroy(gameObject);
		}
	}
}
