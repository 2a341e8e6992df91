/*
 * Kept only in demo builds, meaning fullVersionLink is set. Execute logs a MainMenu event and
 * opens the full-version link.
 */
using UnityEngine;

public class FullGameButtonMainMenu : MonoBehaviour 
{

    public FullGameButtonMainMenu()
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
		GoogleAnaylitcs.trackButtonEvent("Full game MainMenu button", "0");
		Application.OpenURL(ProductInfo.Instance.fullVersionLink);
	}
}
