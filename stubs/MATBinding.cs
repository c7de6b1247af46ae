// Stand-in for the attribution SDK's binding: prints what it would measure, sends nothing.
using UnityEngine;

public static class MATBinding
{
	public static void Init (string advertiserId, string conversionKey)
	{
		Debug.Log ("MAT init " + advertiserId);
	}

	public static void MeasureSession ()
	{
		Debug.Log ("MAT measure session");
	}
}
