/*
 * Hides the help canvas once the player has won or died, checking every frame.
 */
using UnityEngine;

public class CanvasHelpOff : MonoBehaviour {
	
	public GameObject CanvasHelper;

	private GameMaster gameMaster;
	
	void Awake()
	{
		gameMaster = GameObject.Find ("PlayerHub").GetComponent<GameMaster>();
	}
	
	void Update () 
	{
		//Turns off help on last slide
		if(GameMaster.hasWon == true || GameMaster.isDead == true)
		{
			CanvasHelper.active = false;
		}
	}
}
