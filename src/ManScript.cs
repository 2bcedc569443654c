using UnityEngine;



/// <summary>
/// Holds the inner man object that KillScript checks and hides when the person is eaten.
/// </summary>
public class ManScript : MonoBehaviour

{

	
	public GameObject man;
	

	// Use this for initialization

	void Start ()

	{

	}

	
	
}
