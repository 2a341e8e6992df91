/*
 * Kept only in demo builds, meaning fullVersionLink is set. Execute logs a Levels event and opens
 * that link.
 */
using UnityEngine;

public class FullGameButton : MonoBehaviour 
{

    public FullGameButton()
    {
    }
	
	protected void Start() 
	{
		useGUILayout = false;
		if (!ProductInfo.Instance.isDemo)
		{
			Destroy(gameObject);
		}
	}

	protected void Execute()
	{
		GoogleAnaylitcs.trackButtonEvent("Full game Levels button", "0");
		Application.OpenURL(ProductInfo.Instance.fullVersionLink);
	}
}
