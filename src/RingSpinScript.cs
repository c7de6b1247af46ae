/*
 * Spins the object about its local Y axis while the mouse is held over a touchable area during
 * live play. The spin builds up while the button is held and runs down after release. The tint
 * moves toward near-opaque while held and toward faint otherwise.
 */
using UnityEngine;

public class RingSpinScript : MonoBehaviour
{
	public float ringSpinSpeed;
	
	public float smooth;
	/// <summary>
	/// Degrees turned per frame; it grows by smooth per second while held and shrinks at the same
	/// rate after release.
	/// </summary>
	private float spinSmooth;

	public float transparencySpeed;
	
	public Color transparent;
	public Color opaque;
	
	private void Start ()
	{
		// Start overwrites the Inspector values of both colours and of transparencySpeed.
		transparent = new Color (0.45f, 0.45f, 0.45f, 0.2f);
		opaque = new Color (0.45f, 0.45f, 0.45f, 0.9f);

		transparencySpeed = 5;
	}
	
	private void Update ()
	{
		if (Input.GetKey (KeyCode.Mouse0) && !GameMaster.isDead && !GameMaster.hasWon && GameMaster.isTouchableArea)
		{
			if (spinSmooth < ringSpinSpeed)
			{
				spinSmooth += smooth * Time.deltaTime;
			}
			
			transform.Rotate (0, spinSmooth, 0, Space.Self);
			// Each frame closes transparencySpeed × deltaTime of the gap to opaque; at 5 and 60
			// fps that is about 8% per frame.
			GetComponent<Renderer>().material.SetColor ("_TintColor", Color.Lerp (
				GetComponent<Renderer>().material.GetColor ("_TintColor"), opaque, transparencySpeed * Time.deltaTime));

			if (transform.childCount > 0)
			{
				// The lerp starts from this object's own tint, so the first child copies the
				// parent's colour step rather than fading from its own.
				transform.GetChild (0).GetComponent<Renderer>().material.SetColor ("_TintColor", Color.Lerp (
				GetComponent<Renderer>().material.GetColor ("_TintColor"), opaque, transparencySpeed * Time.deltaTime));
			}
		}
		else
		{
			// Coasting runs only while spinSmooth is positive.
			if (spinSmooth > 0)
			{
				spinSmooth -= smooth * Time.deltaTime;
				transform.Rotate (0, spinSmooth, 0, Space.Self);
			}
			
			GetComponent<Renderer>().material.SetColor ("_TintColor", Color.Lerp (
				GetComponent<Renderer>().material.GetColor ("_TintColor"), transparent, transparencySpeed * Time.deltaTime));

			if (transform.childCount > 0)
			{
				transform.GetChild (0).GetComponent<Renderer>().material.SetColor ("_TintColor", Color.Lerp (
				GetComponent<Renderer>().material.GetColor ("_TintColor"), transparent, transparencySpeed * Time.deltaTime));
			}
		}
	}
}
