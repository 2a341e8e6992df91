/*
 * Button action that opens the Swarm leaderboard view.
 */
using UnityEngine;

public class ShowLeaderBoard : MonoBehaviour 
{
	public void Execute()
	{
		Swarm.showLeaderBoard();
	}
}
