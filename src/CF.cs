/*
 * Rounds a float to a given number of decimals via System.Math.Round.
 */
using UnityEngine;
public static class CF {

	public static float myRound(float passedvalue, int places)
	{
		return (float)System.Math.Round(passedvalue, places);
	}

}
