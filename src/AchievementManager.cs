using UnityEngine;
using System.Collections;

/// <summary>
/// Each wait flag is set by GameMaster when it awards that star and holds RateMeScript back until
/// the award has been shown.
/// </summary>
public class AchievementManager : MonoBehaviour
{
	public static bool victoryWait;
	public static bool doughWait;
	public static bool timeWait;

	void Awake ()
	{
		victoryWait = false;
		doughWait = false;
		timeWait = false;
	}

	// Started by GameMaster after an award; the award shows for one second.
	IEnumerator AwardWait ()
	{
		yield return new WaitForSeconds (1);
		victoryWait = false;
		doughWait = false;
		timeWait = false;
	}
}
