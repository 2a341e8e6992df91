/*
 * Sends an analytics event named after the game object, plus a page view when the name matches a
 * menu.
 */
using UnityEngine;

public class ButtonTrack : MonoBehaviour 
{

    public ButtonTrack()
    {
    }
	public void Execute()
	{
		string s = gameObject.name;
		print("name is  " + s);
		
		GoogleAnaylitcs.trackButtonEvent(s+" button", "0");
		
		
		// Each check is independent, so a name containing two keywords logs two page views.
		if (s.Contains("Options"))
		{
			GoogleAnaylitcs.pageView("/MainMenu/Options");
			print("pageTrack Options");
		}
		
		if (s.Contains("GetMoreGames"))
		{
			GoogleAnaylitcs.pageView("/MainMenu/GMG");
			print("pageTrack GMG");
		}
		
		if (s.Contains("Scores"))
		{
			GoogleAnaylitcs.pageView("/MainMenu/Scores");
			print("pageTrack Scores");
		}
		
		if (s.Contains("Info"))
		{
			GoogleAnaylitcs.pageView("/MainMenu/Info");
			print("pageTrack Info");
		}
	}
}
