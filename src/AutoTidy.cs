using UnityEngine;

public class AutoTidy : MonoBehaviour
{

	// This is 
	// 1. used for temporary baby objects to self-tidy up after a determined time

	public int delaybeforetidy = 2;




	void Start()
	{

		// The delay is in seconds; an int is passed as a float.
		Destroy(gameObject, delaybeforetidy);

	}
}
