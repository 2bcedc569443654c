/*
 * Loads the GamePlay scene as soon as this object starts.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class LoadingScript : MonoBehaviour

{

	
	
	IEnumerator Start ()
		
	{
		
		Application.LoadLevel("GamePlay");
		
		yield return 0;
		
	}
	
}
