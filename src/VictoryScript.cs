using UnityEngine;

/// <summary>
/// On the level's gem: the cookie taking it while alive wins the level.
/// </summary>
public class VictoryScript : MonoBehaviour
{
	public static bool hasGem;

	void Awake ()
	{
		hasGem = false;
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Cookie" && !GameMaster.isDead)
		{
			hasGem = true;
		}
	}
}
