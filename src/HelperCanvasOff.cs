/*
 * Each frame, hides the helper canvas once the static GameMaster flags show the player has won or
 * died.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelperCanvasOff : MonoBehaviour 
{
	public GameObject HelperCanvas;
	
	private GameMaster gameMaster;
	
	private void Awake () 
	{ 
		gameMaster = GameObject.Find ("PlayerHub").GetComponent <GameMaster> ();
	}
	
	private void Update () 
	{ 
		if (GameMaster.hasWon == true || GameMaster.isDead == true) 
		{ 
			HelperCanvas.active = false;
		}
	}
}
