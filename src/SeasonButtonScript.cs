/*
 * Each frame makes a season button clickable only when its season is bought or "UnlockAll" is
 * nonzero, and shows a transparent cover over the button while it cannot be clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeasonButtonScript : MonoBehaviour 
{
	public Image buttonImage;
	public Button button;
	public GameObject transparentCoverButtonObj;
	public bool season5;
	public bool season6;

	private void Start ()
	{
	}
	
	private void Update ()
	{
		if (JCloudData.GetInt ("UnlockAll") == 0)
		{
			// If neither season5 nor season6 is set, neither test matches and the button keeps
			// whatever interactable value it already had.
			if ((JCloudData.GetInt ("hasPurchasedSeason5") == 0 && season5) ||
			            (JCloudData.GetInt ("hasPurchasedSeason6") == 0 && season6))
			{
				button.interactable = false;
			}
			
			if ((JCloudData.GetInt ("hasPurchasedSeason5") == 1 && season5) ||
			    (JCloudData.GetInt ("hasPurchasedSeason6") == 1 && season6))
			{
				button.interactable = true;
			}
			
			if (button.interactable == false)
			{
				transparentCoverButtonObj.SetActive (true);
			}
			else
			{
				transparentCoverButtonObj.SetActive (false);
			}
		}

		else
		{
			// Because interactable was just set to true, this branch always hides the cover.
			button.interactable = true;

			if (button.interactable == false)
			{
				transparentCoverButtonObj.SetActive (true);
			}
			else
			{
				transparentCoverButtonObj.SetActive (false);
			}
		}
	}
}
