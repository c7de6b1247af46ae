// Stand-in for the sign-in and leaderboard service, which is not rebuilt: it prints what it
// would show.
using UnityEngine;

public class SA_Singleton<T> where T : new()
{
	public static readonly T instance = new T ();
}

public class GooglePlayManager
{
	public void showLeaderBoardById (string leaderboardId)
	{
		Debug.Log ("Leaderboard " + leaderboardId);
	}
}
