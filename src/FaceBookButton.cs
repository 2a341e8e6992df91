/*
 * Logs a button event and opens a Facebook page in the browser.
 */
using UnityEngine;

public class FaceBookButton : MonoBehaviour 
{
    public FaceBookButton()
    {
    }
	public void Execute()
	{
		GoogleAnaylitcs.trackButtonEvent("FB button", "0");
		Application.OpenURL("http://m.facebook.com/ExampleStudio?v=feed");
	}
}
